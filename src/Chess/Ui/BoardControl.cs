using System.Drawing;
using System.Windows.Forms;
using Chess.Presenters;
using Corners.Bits;
using Corners.Engine;

namespace Chess.Ui
{
    /// <summary>
    /// The board: its squares, the checkers, the selected square and the hinted landings, rank 1 at
    /// the bottom, or turned half round while Rotated; a click hands its square to the presenter.
    /// </summary>
    class BoardControl : Control
    {
        public BoardControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public GamePresenter Presenter { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Presenter == null)
                return;
            BoardSize size = Presenter.Game.Size;
            BitBoard position = Presenter.Game.Position;
            ulong hints = Presenter.Hints;
            int width = Width / size.X, height = Height / size.Y;
            for (int column = 0; column < size.X; column++)
                for (int row = 0; row < size.Y; row++)
                {
                    BoardSize square = Square(column, row);
                    ulong bit = 1ul << BitOps.BitIndex(square);
                    Rectangle cell = new Rectangle(column * width, row * height, width, height);
                    e.Graphics.FillRectangle((Presenter.Selected & bit) != 0 ? Brushes.Gold : (square.X + square.Y) % 2 == 0 ? Brushes.Sienna : Brushes.BurlyWood, cell);
                    cell.Inflate(-width / 8, -height / 8);
                    if ((position[Side.White] & bit) != 0)
                        e.Graphics.FillEllipse(Brushes.White, cell);
                    else if ((position[Side.Black] & bit) != 0)
                        e.Graphics.FillEllipse(Brushes.Black, cell);
                    else if ((hints & bit) != 0)
                        e.Graphics.FillEllipse(Brushes.LimeGreen, Rectangle.Inflate(cell, -width / 4, -height / 4));
                }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            BoardSize size = Presenter.Game.Size;
            Presenter.ClickSquare(Square(e.X / (Width / size.X), e.Y / (Height / size.Y)));
        }

        /// <summary>
        /// The square shown in a screen cell; turning is its own inverse, so this also gives a
        /// square's cell.
        /// </summary>
        private BoardSize Square(int column, int row)
        {
            BoardSize size = Presenter.Game.Size;
            return Presenter.Rotated ? new BoardSize(size.X - 1 - column, row) : new BoardSize(column, size.Y - 1 - row);
        }
    }
}
