/*
 * Derives a narrower 240-wide game view from the 3x2 layout and adds two strips that show captured
 * pieces. One strip sits between the top panel and the board, and the other sits inside the button
 * panel above the buttons. The base constructor lays out its controls first, and this class's
 * layout step then moves and resizes them. Rotating the board swaps which captured list each strip
 * shows.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Chess.Controls;
using Chess.Presenters;

namespace Chess.Ui
{
    class GameControl3x5 : GameControl3x2
    {
        private IContainer components;
        private PanelControl upKilledPanel;
        private TransparentBoardUnitsPanel bottomKilled;
        private TransparentBoardUnitsPanel upKilled;

        protected GameControl3x5() : base()
        {
            InitializeComponent();
        }

        public GameControl3x5(GamePresenter ctrl)
            : base(ctrl)
        {
            InitializeComponent();
            // Both strips take their item limit from the same presenter property.
            BindingHelper.AddPropertyAttach(upKilled, "MaxItemCount", _presenter, "SideMaxItemCount");
            BindingHelper.AddPropertyAttach(bottomKilled, "MaxItemCount", _presenter, "SideMaxItemCount");
            upKilled.DataSource = _presenter.KilledWhite;
            bottomKilled.DataSource = _presenter.KilledBlack;
        }

        protected override void UpdateThemeColors(ITheme skin)
        {
            base.UpdateThemeColors(skin);
            upKilledPanel.BackgroundImage = skin.PanelBackground;
            upKilled.ApplyTheme(skin);
            bottomKilled.ApplyTheme(skin);
        }

        /// <summary>
        /// When mirrored, Black's captured pieces go in the top strip and White's in the bottom;
        /// when not mirrored, the order matches the constructor.
        /// </summary>
        protected override void OnRotatedChanged(bool mirrored)
        {
            base.OnRotatedChanged(mirrored);
            if (mirrored)
            {
                upKilled.DataSource = _presenter.KilledBlack;
                bottomKilled.DataSource = _presenter.KilledWhite;
            }
            else
            {
                upKilled.DataSource = _presenter.KilledWhite;
                bottomKilled.DataSource = _presenter.KilledBlack;
            }
        }

        protected override Font CreateRegularFont()
        {
            return new Font(FontFamily.GenericSerif, 8.5f, FontStyle.Regular);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Top to bottom: top panel 0–20, upper strip 20–40, board 40–280, button panel 280–328
        /// with its strip in the first 20 pixels and buttons from 19, then the bottom panel
        /// 328–348.
        /// </summary>
        private void InitializeComponent()
        {
            this.upKilledPanel = new PanelControl();
            this.upKilled = new TransparentBoardUnitsPanel();
            this.bottomKilled = new TransparentBoardUnitsPanel();
            this.buttonPanel.SuspendLayout();
            this.upPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.upKilledPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.bottomKilled);
            this.buttonPanel.Location = new Point(0, 280);
            this.buttonPanel.Size = new Size(240, 48);
            this.buttonPanel.Controls.SetChildIndex(this.bottomKilled, 0);
            this.buttonPanel.Controls.SetChildIndex(this.btHint, 0);
            this.buttonPanel.Controls.SetChildIndex(this.btUndo, 0);
            this.buttonPanel.Controls.SetChildIndex(this.btNew, 0);
            this.buttonPanel.Controls.SetChildIndex(this.btSave, 0);
            // 
            // btSave
            // 
            this.btSave.Location = new Point(181, 19);
            this.btSave.Size = new Size(59, 28);
            // 
            // btNew
            // 
            this.btNew.Location = new Point(121, 19);
            this.btNew.Size = new Size(59, 28);
            // 
            // btHint
            // 
            this.btHint.Location = new Point(61, 19);
            this.btHint.Size = new Size(59, 28);
            // 
            // btUndo
            // 
            this.btUndo.Location = new Point(1, 19);
            this.btUndo.Size = new Size(59, 28);
            // 
            // lblGameStatus
            // 
            this.lblGameStatus.Size = new Size(240, 20);
            // 
            // winboard
            // 
            this.winboard.Location = new Point(0, 40);
            this.winboard.Size = new Size(240, 240);
            // 
            // upPanel
            // 
            this.upPanel.Size = new Size(240, 20);
            // 
            // lblWhiteToMove
            // 
            this.lblWhiteToMove.Location = new Point(54, 0);
            this.lblWhiteToMove.Size = new Size(90, 22);
            // 
            // lblWhiteTime
            // 
            this.lblWhiteTime.Location = new Point(2, 0);
            this.lblWhiteTime.Size = new Size(50, 22);
            // 
            // lblBlackTime
            // 
            this.lblBlackTime.Location = new Point(188, 0);
            this.lblBlackTime.Size = new Size(50, 22);
            // 
            // lblBlackLastMove
            // 
            this.lblBlackLastMove.Location = new Point(126, 0);
            this.lblBlackLastMove.Size = new Size(60, 22);
            // 
            // lblBlackToMove
            // 
            this.lblBlackToMove.Location = new Point(96, 0);
            this.lblBlackToMove.Size = new Size(90, 22);
            // 
            // lblWhiteLastMove
            // 
            this.lblWhiteLastMove.Location = new Point(54, 0);
            this.lblWhiteLastMove.Size = new Size(50, 22);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new Point(0, 328);
            this.bottomPanel.Size = new Size(240, 20);
            // 
            // upKilledPanel
            // 
            this.upKilledPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.upKilledPanel.BackgroundImage = null;
            this.upKilledPanel.Controls.Add(this.upKilled);
            this.upKilledPanel.Location = new Point(0, 20);
            this.upKilledPanel.Name = "upKilledPanel";
            this.upKilledPanel.Size = new Size(240, 20);
            this.upKilledPanel.TabIndex = 24;
            // 
            // upKilled
            // 
            this.upKilled.Dock = DockStyle.Fill;
            this.upKilled.Location = new Point(0, 0);
            this.upKilled.Name = "upKilled";
            this.upKilled.Size = new Size(240, 20);
            this.upKilled.TabIndex = 0;
            this.upKilled.Text = "transparentBoardUnitsPanel1";
            // 
            // bottomKilled
            // 
            this.bottomKilled.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.bottomKilled.Location = new Point(0, 0);
            this.bottomKilled.Name = "bottomKilled";
            this.bottomKilled.Size = new Size(240, 20);
            this.bottomKilled.TabIndex = 13;
            // 
            // GameControl3x5
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.upKilledPanel);
            this.Name = "GameControl3x5";
            this.Size = new Size(240, 348);
            this.Controls.SetChildIndex(this.upKilledPanel, 0);
            this.Controls.SetChildIndex(this.winboard, 0);
            this.Controls.SetChildIndex(this.bottomPanel, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.upPanel, 0);
            this.buttonPanel.ResumeLayout(false);
            this.upPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.upKilledPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
