using System;
using System.Drawing;
using System.Windows.Forms;
using Chess.Controls;
using Chess.Presenters;
using Corners.Engine;
using Corners.Rules;

namespace Chess.Ui
{
    /// <summary>
    /// The start: the chosen variant's game, its presenter and screen, in a window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(CreateWindow(args, Screen.PrimaryScreen.Bounds.Width));
        }

        /// <summary>
        /// args[0] names the variant, "3x3" (the default), "4x3" or "4x4": the columns x rows of each
        /// side's corner block; args[1], when given, is a saved game to open.
        /// </summary>
        internal static Form CreateWindow(string[] args, int screenWidth)
        {
            string variant = args.Length > 0 ? args[0] : "3x3";
            string name = RuleMessages.Corners3x3, filter = RuleMessages.Corners3x3Files;
            if (variant == "4x3")
            {
                name = RuleMessages.Corners4x3;
                filter = RuleMessages.Corners4x3Files;
            }
            else if (variant == "4x4")
            {
                name = RuleMessages.Corners4x4;
                filter = RuleMessages.Corners4x4Files;
            }
            else
                variant = "3x3";
            // White's block stands in the a1 corner; Black's is the same block turned round.
            ulong white = 0, black = 0;
            for (int index = 0; index < 64; index++)
                if (index % 8 < variant[0] - '0' && index / 8 < variant[2] - '0')
                {
                    white |= 1ul << index;
                    black |= 1ul << (63 - index);
                }
            GamePresenter presenter = new GamePresenter(new CornersMoveGenerator(new BitBoard(white, black)), filter);
            if (args.Length > 1)
                presenter.Load(args[1]);
            GameView view = screenWidth < 320 ? new GameControl3x5(presenter) : new GameControl3x2(presenter);
            view.ApplyTheme(new PlainTheme());
            Form form = new Form { Text = name, FormBorderStyle = FormBorderStyle.FixedSingle, MaximizeBox = false };
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("Rotate", null, (sender, e) => presenter.Rotate());
            form.Controls.Add(menu);
            form.MainMenuStrip = menu;
            view.Location = new Point(0, menu.Height);
            form.Controls.Add(view);
            form.ClientSize = new Size(view.Width, view.Bottom);
            return form;
        }
    }
}
