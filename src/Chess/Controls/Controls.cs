using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Corners.Engine;

namespace Chess.Controls
{
    /// <summary>
    /// A panel that stretches its BackgroundImage over itself.
    /// </summary>
    class PanelControl : Panel
    {
        public PanelControl()
        {
            BackgroundImageLayout = ImageLayout.Stretch;
        }
    }

    /// <summary>
    /// An image button: PushedImage while pressed, FocusedImage while focused, else
    /// BackgroundImage, each stretched; it draws no text.
    /// </summary>
    class TransparentImageButton : Control, MenuElement
    {
        private bool pushed;

        public TransparentImageButton()
        {
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        public Image FocusedImage { get; set; }

        public Image PushedImage { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            pushed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            pushed = false;
            Invalidate();
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background already shows BackgroundImage, the fallback for a missing image.
            Image image = pushed ? PushedImage : Focused ? FocusedImage : null;
            if (image != null)
                e.Graphics.DrawImage(image, ClientRectangle);
        }
    }

    /// <summary>
    /// A strip of units, each a disc in its side's colour, in slots Width / MaxItemCount wide.
    /// </summary>
    class TransparentBoardUnitsPanel : Control
    {
        private BindingList<PieceRef> dataSource;

        public TransparentBoardUnitsPanel()
        {
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        public int MaxItemCount { get; set; }

        /// <summary>
        /// The units shown; the strip repaints when the list changes.
        /// </summary>
        public BindingList<PieceRef> DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource != null)
                    dataSource.ListChanged -= OnListChanged;
                dataSource = value;
                dataSource.ListChanged += OnListChanged;
                Invalidate();
            }
        }

        public void ApplyTheme(ITheme skin)
        {
            BackgroundImage = skin.PanelBackground;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (dataSource == null || MaxItemCount == 0)
                return;
            int slot = Width / MaxItemCount;
            for (int index = 0; index < dataSource.Count; index++)
                e.Graphics.FillEllipse(dataSource[index].Side == Side.White ? Brushes.White : Brushes.Black,
                    index * slot, 0, System.Math.Min(slot, Height), System.Math.Min(slot, Height));
        }
    }
}
