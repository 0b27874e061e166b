/*
 * Lays out a 320-wide game view with a strip of four image buttons between the board and the
 * bottom panel, and ties each button to a presenter command. The public constructor builds the
 * controls before binding the commands. Theme changes then swap the panel and button images.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Chess.Controls;
using Chess.Presenters;
using System.Windows.Forms;

namespace Chess.Ui
{
    class GameControl3x2 : GameView
    {
        private IContainer components;
        protected PanelControl buttonPanel;
        protected TransparentImageButton btSave;
        protected TransparentImageButton btNew;
        protected TransparentImageButton btHint;
        protected TransparentImageButton btUndo;

        /// <summary>
        /// Builds the layout only; no commands are bound, so the buttons do nothing when pressed.
        /// </summary>
        protected GameControl3x2(): base()
        {
            InitializeComponent();
        }

        public GameControl3x2(GamePresenter presenter):base(presenter)
        {
            InitializeComponent();
            // Must run after InitializeComponent because the dictionary keys are the button
            // fields, which are null until it creates them.
            BindingHelper.BindCommands(new Dictionary<MenuElement, GameCommand>
	        {{btUndo, _presenter.Undo},
            {btHint, _presenter.ToggleHints },  
            {btNew, _presenter.NewGame},
            {btSave, _presenter.SaveGame}	
				});
        }

        protected override Font CreateRegularFont()
        {
            return new Font(FontFamily.GenericSerif, 7.5f, FontStyle.Regular);
        }

        protected override void UpdateThemeColors(ITheme skin)
        {
            base.UpdateThemeColors(skin);
            buttonPanel.BackgroundImage = skin.PanelBackground;

            // Only Hint and Undo get a pushed image here; New and Save keep whatever pushed image
            // they already have.
            btHint.BackgroundImage = skin.HintButtonImage;
            btHint.FocusedImage = skin.HintButtonFocusedImage;
            btHint.PushedImage = skin.HintButtonPushedImage;

            btNew.BackgroundImage = skin.NewButtonImage;
            btNew.FocusedImage = skin.NewButtonFocusedImage;

            btUndo.BackgroundImage = skin.UndoButtonImage;
            btUndo.FocusedImage = skin.UndoButtonFocusedImage;
            btUndo.PushedImage = skin.UndoButtonPushedImage;

            btSave.BackgroundImage =  skin.SaveButtonImage;
            btSave.FocusedImage = skin.SaveButtonFocusedImage;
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
        /// Buttons are 76 wide at x = 2, 82, 162 and 242, so each starts 80 after the last and
        /// leaves a 4-pixel gap; the button panel at y 342 sits under the board, which spans 21 to
        /// 341.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPanel = new PanelControl();
            this.btSave = new TransparentImageButton();
            this.btNew = new TransparentImageButton();
            this.btHint = new TransparentImageButton();
            this.btUndo = new TransparentImageButton();
            this.upPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblGameStatus
            // 
            this.lblGameStatus.Size = new Size(320, 21);
            // 
            // winboard
            // 
            this.winboard.Location = new Point(0, 21);
            this.winboard.Size = new Size(320, 320);
            // 
            // upPanel
            // 
            this.upPanel.Size = new Size(320, 21);
            // 
            // lblWhiteToMove
            // 
            this.lblWhiteToMove.Location = new Point(65, 0);
            this.lblWhiteToMove.Size = new Size(130, 21);
            // 
            // lblWhiteTime
            // 
            this.lblWhiteTime.Location = new Point(0, 0);
            this.lblWhiteTime.Size = new Size(65, 21);
            // 
            // lblBlackTime
            // 
            this.lblBlackTime.Location = new Point(255, 0);
            this.lblBlackTime.Size = new Size(65, 21);
            // 
            // lblBlackLastMove
            // 
            this.lblBlackLastMove.Location = new Point(190, 0);
            this.lblBlackLastMove.Size = new Size(60, 21);
            // 
            // lblBlackToMove
            // 
            this.lblBlackToMove.Location = new Point(120, 0);
            this.lblBlackToMove.Size = new Size(130, 21);
            // 
            // lblWhiteLastMove
            // 
            this.lblWhiteLastMove.Location = new Point(65, 0);
            this.lblWhiteLastMove.Size = new Size(60, 21);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new Point(0, 386);
            this.bottomPanel.Size = new Size(320, 21);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonPanel.BackgroundImage = null;
            this.buttonPanel.Controls.Add(this.btSave);
            this.buttonPanel.Controls.Add(this.btNew);
            this.buttonPanel.Controls.Add(this.btHint);
            this.buttonPanel.Controls.Add(this.btUndo);
            this.buttonPanel.Location = new Point(0, 342);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new Size(320, 46);
            this.buttonPanel.TabIndex = 23;
            // 
            // btSave
            // 
            this.btSave.Anchor = AnchorStyles.Top;
            this.btSave.BackgroundImage = null;
            this.btSave.Location = new Point(242, 4);
            this.btSave.Name = "btSave";
            this.btSave.FocusedImage = null;
            this.btSave.Size = new Size(76, 38);
            this.btSave.TabIndex = 3;
            this.btSave.Text = "transparentImageButton4";
            // 
            // btNew
            // 
            this.btNew.Anchor = AnchorStyles.Top;
            this.btNew.BackgroundImage = null;
            this.btNew.Location = new Point(162, 4);
            this.btNew.Name = "btNew";
            this.btNew.FocusedImage = null;
            this.btNew.Size = new Size(76, 38);
            this.btNew.TabIndex = 2;
            this.btNew.Text = "transparentImageButton3";
            // 
            // btHint
            // 
            this.btHint.Anchor = AnchorStyles.Top;
            this.btHint.BackgroundImage = null;
            this.btHint.Location = new Point(82, 4);
            this.btHint.Name = "btHint";
            this.btHint.FocusedImage = null;
            this.btHint.Size = new Size(76, 38);
            this.btHint.TabIndex = 1;
            this.btHint.Text = "transparentImageButton2";
            // 
            // btUndo
            // 
            this.btUndo.Anchor = AnchorStyles.Top;
            this.btUndo.BackgroundImage = null;
            this.btUndo.Location = new Point(2, 4);
            this.btUndo.Name = "btUndo";
            this.btUndo.FocusedImage = null;
            this.btUndo.Size = new Size(76, 38);
            this.btUndo.TabIndex = 0;
            this.btUndo.Text = "transparentImageButton1";
            // 
            // GameControl3x2
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.buttonPanel);
            this.Name = "GameControl3x2";
            this.Size = new Size(320, 410);
            this.Controls.SetChildIndex(this.bottomPanel, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.winboard, 0);
            this.Controls.SetChildIndex(this.upPanel, 0);
            this.upPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
