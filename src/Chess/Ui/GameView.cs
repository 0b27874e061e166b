/*
 * Builds a screen of two image-backed panels around the board: the upper one holds both sides'
 * clocks and their to-move and last-move labels, the lower one the status line. The presenter
 * constructor points the board at the presenter, then refreshes every label and repaints the board
 * on each PropertyChanged and once a second from a timer. Virtual hooks let derived views change
 * the font, the theme and the response to turning the board.
 */
using System.Drawing;
using System.Windows.Forms;
using Chess.Controls;
using Chess.Presenters;
using Corners.Engine;

namespace Chess.Ui
{
    /// <summary>
    /// The base of the game screens: the player labels above the board, the status line below it,
    /// kept up to date from the presenter and, for the clocks, every second.
    /// </summary>
    class GameView : UserControl
    {
        protected GamePresenter _presenter;
        protected PanelControl upPanel;
        protected PanelControl bottomPanel;
        protected BoardControl winboard;
        protected Label lblGameStatus;
        protected Label lblWhiteTime;
        protected Label lblWhiteToMove;
        protected Label lblWhiteLastMove;
        protected Label lblBlackToMove;
        protected Label lblBlackLastMove;
        protected Label lblBlackTime;

        /// <summary>
        /// Builds the controls with no presenter, so RefreshView must not run until one is set.
        /// </summary>
        protected GameView()
        {
            InitializeComponent();
        }

        public GameView(GamePresenter presenter) : this()
        {
            _presenter = presenter;
            winboard.Presenter = presenter;
            // Setting the presenter before subscribing matters, since RefreshView reads it on
            // every event.
            _presenter.PropertyChanged += (sender, e) => RefreshView(e.PropertyName);
            Timer clock = new Timer { Interval = 1000, Enabled = true };
            clock.Tick += (sender, e) => RefreshView("");
            // Disposing the timer with the view stops ticks once the view is gone.
            Disposed += (sender, e) => clock.Dispose();
            RefreshView("");
        }

        public void ApplyTheme(ITheme skin)
        {
            UpdateThemeColors(skin);
        }

        /// <summary>
        /// InitializeComponent calls this during construction, so an override runs before a derived
        /// constructor's body.
        /// </summary>
        protected virtual Font CreateRegularFont()
        {
            return new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Regular);
        }

        protected virtual void UpdateThemeColors(ITheme skin)
        {
            upPanel.BackgroundImage = skin.PanelBackground;
            bottomPanel.BackgroundImage = skin.PanelBackground;
        }

        protected virtual void OnRotatedChanged(bool mirrored)
        {
            winboard.Invalidate();
        }

        private void RefreshView(string property)
        {
            bool whiteToMove = _presenter.Game.ActiveSide == Side.White;
            lblGameStatus.Text = _presenter.Status;
            lblWhiteTime.Text = _presenter.WhiteTime;
            lblBlackTime.Text = _presenter.BlackTime;
            lblWhiteLastMove.Text = _presenter.WhiteLastMove;
            lblBlackLastMove.Text = _presenter.BlackLastMove;
            // The side to move shows its to-move label and the other side shows its last move
            // instead.
            lblWhiteToMove.Visible = whiteToMove;
            lblWhiteLastMove.Visible = !whiteToMove;
            lblBlackToMove.Visible = !whiteToMove;
            lblBlackLastMove.Visible = whiteToMove;
            winboard.Invalidate();
            if (property == "Rotated")
                OnRotatedChanged(_presenter.Rotated);
        }

        private void InitializeComponent()
        {
            this.upPanel = new PanelControl();
            this.bottomPanel = new PanelControl();
            this.winboard = new BoardControl();
            this.lblGameStatus = new Label();
            this.lblWhiteTime = new Label();
            this.lblWhiteToMove = new Label();
            this.lblWhiteLastMove = new Label();
            this.lblBlackToMove = new Label();
            this.lblBlackLastMove = new Label();
            this.lblBlackTime = new Label();
            this.upPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // upPanel
            // 
            this.upPanel.Controls.Add(this.lblWhiteTime);
            this.upPanel.Controls.Add(this.lblWhiteToMove);
            this.upPanel.Controls.Add(this.lblWhiteLastMove);
            this.upPanel.Controls.Add(this.lblBlackToMove);
            this.upPanel.Controls.Add(this.lblBlackLastMove);
            this.upPanel.Controls.Add(this.lblBlackTime);
            this.upPanel.Name = "upPanel";
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.lblGameStatus);
            this.bottomPanel.Name = "bottomPanel";
            // 
            // labels
            // 
            foreach (Label label in new[] { lblGameStatus, lblWhiteTime, lblWhiteToMove, lblWhiteLastMove, lblBlackToMove, lblBlackLastMove, lblBlackTime })
            {
                label.BackColor = Color.Transparent;
                label.Font = CreateRegularFont();
                label.TextAlign = ContentAlignment.MiddleCenter;
            }
            this.lblGameStatus.Dock = DockStyle.Fill;
            this.lblWhiteToMove.Text = "White to move";
            this.lblBlackToMove.Text = "Black to move";
            // 
            // winboard
            // 
            this.winboard.Name = "winboard";
            // 
            // GameView
            // 
            this.Controls.Add(this.winboard);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.upPanel);
            this.Name = "GameView";
            this.upPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
