/*
 * UI tests open the corners game in a WinForms form and drive it as a user would. Private controls
 * and the presenter are reached by reflection, and clicks and button presses are raised by
 * invoking Control's protected OnMouseClick and OnClick. Board squares are turned into screen
 * cells for those clicks. The tests then read the presenter, its game, or label texts and images
 * to check moves, status, clocks, hints, rotation, theming and saved games. Open wraps a given
 * start in a GameControl3x2; Start builds the window the program itself creates.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Chess.Controls;
using Chess.Presenters;
using Chess.Ui;
using Corners.Engine;
using Corners.Rules;
using Xunit;
using static Corners.Tests.EngineTests;

namespace Corners.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Walks from the object's runtime type up through its base types and returns the first
        /// non-public instance field of that name, so fields declared by a base view class are
        /// found too.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
        }

        /// <summary>
        /// Invokes Control's protected event method by name, which raises the event as a real click
        /// would.
        /// </summary>
        static void Raise(Control control, string handler, EventArgs e) =>
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        static void Press(GameView view, string button) => Raise(Field<Control>(view, button), "OnClick", EventArgs.Empty);

        static Label Label(GameView view, string name) => Field<Label>(view, name);

        static GameView View(Form form) => form.Controls.OfType<GameView>().Single();

        static GamePresenter Presenter(GameView view) => Field<GamePresenter>(view, "_presenter");

        // Clicks the middle of the screen cell (column, row from the top) of the board.
        static void ClickCell(GameView view, int column, int row)
        {
            var board = Field<BoardControl>(view, "winboard");
            // Assumes eight equal cells across the board width: a width of 320 gives 40-pixel
            // cells, so column 2, row 5 is clicked at (100, 220).
            int cell = board.Width / 8;
            Raise(board, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, column * cell + cell / 2, row * cell + cell / 2, 0));
        }

        static void Move(GameView view, string from, string to)
        {
            // Screen rows count from the top, so rank 8 is row 0 and a1 is cell (0, 7) on an
            // unturned board; a move is a click on its start and then on its landing.
            ClickCell(view, from[0] - 'a', '8' - from[1]);
            ClickCell(view, to[0] - 'a', '8' - to[1]);
        }

        static Form Open(BitBoard start)
        {
            var form = new Form();
            // Wraps a fresh generator for the given start in a GameControl3x2 through a presenter,
            // without going through Program.
            form.Controls.Add(new GameControl3x2(new GamePresenter(new CornersMoveGenerator(start), "")));
            form.Show();
            return form;
        }

        static Form Start(params string[] args)
        {
            // Builds the window the program shows, passing 320 as its second argument.
            var form = Program.CreateWindow(args, 320);
            form.Show();
            return form;
        }

        [Fact]
        public void StartShowsTheVariantOnTheScreenThatFits()
        {
            using (var form = Program.CreateWindow(new string[0], 320))
            {
                // No arguments with 320 give the 3x3 game on a GameControl3x2.
                Assert.Equal("Corners 3x3", form.Text);
                Assert.IsType<GameControl3x2>(View(form));
                Assert.Equal(Start3x3, Presenter(View(form)).Game.Position);
            }
            // The 4x3 variant with 319 gets GameControl3x5. Its start, 0x0F0F0F and 0xF0F0F0
            // shifted by 40, puts White on files a-d of ranks 1-3 and Black on files e-h of ranks
            // 6-8.
            using (var form = Program.CreateWindow(new[] { "4x3" }, 319))
            {
                Assert.Equal("Corners 4x3", form.Text);
                Assert.IsType<GameControl3x5>(View(form));
                Assert.Equal(new BitBoard(0x0F0F0Ful, 0xF0F0F0ul << 40), Presenter(View(form)).Game.Position);
            }
        }

        [Fact]
        public void ClicksPlayAChainToTheClickedLandingAndSwapTheLabels()
        {
            using (var form = Open(new BitBoard(Bit("a1"), Bit("b1") | Bit("c2"))))
            {
                var view = View(form);
                // Clicking a1 and then c3 plays the whole chain a1-c1-c3 at once.
                Move(view, "a1", "c3");
                Assert.Equal(Bit("c3"), Presenter(view).Game.Position[Side.White]);
                Assert.Equal("a1-c1-c3", Label(view, "lblWhiteLastMove").Text);
                // After White's move, White's last-move label and Black's to-move label show, and
                // the other two are hidden.
                Assert.True(Label(view, "lblWhiteLastMove").Visible && Label(view, "lblBlackToMove").Visible);
                Assert.False(Label(view, "lblWhiteToMove").Visible || Label(view, "lblBlackLastMove").Visible);
                // b1 to e5 is no move for Black, so nothing changes and Black stays to move; the
                // checkers White jumped over stay on b1 and c2.
                Move(view, "b1", "e5");
                Assert.Equal(Bit("b1") | Bit("c2"), Presenter(view).Game.Position[Side.Black]);
                Assert.Equal(Side.Black, Presenter(view).Game.ActiveSide);
            }
        }

        [Fact]
        public void StatusWarnsAfterMove25AndEndsTheGameAtMove30()
        {
            // Black's g8 never moves, so Black stays at home while the loop shuffles the other
            // checkers.
            using (var form = Open(new BitBoard(Bit("a1"), Bit("g8") | Bit("h8"))))
            {
                var view = View(form);
                // Each pass plays one White and one Black move: White goes a1-a2 and then
                // alternates a2-a3, while Black alternates h8-h7 by odd and even pass.
                for (int move = 1; move < 30; move++)
                {
                    if (move == 1)
                        Move(view, "a1", "a2");
                    else
                        Move(view, move % 2 == 0 ? "a2" : "a3", move % 2 == 0 ? "a3" : "a2");
                    Move(view, move % 2 == 1 ? "h8" : "h7", move % 2 == 1 ? "h7" : "h8");
                    // After 25 full moves the status warns about move 26.
                    if (move == 25)
                        Assert.Equal("Black is still at home on move 26", Label(view, "lblGameStatus").Text);
                }
                // After 29 full moves, Black's checker still at home loses at move 30.
                Assert.Equal("Black is still at home on move 30 White wins", Label(view, "lblGameStatus").Text);
                // Once the game is over the board ignores this move, and White stays on a2.
                Move(view, "a2", "a3");
                Assert.Equal(Bit("a2"), Presenter(view).Game.Position[Side.White]);
            }
        }

        [Fact]
        public void ButtonsUndoToggleHintsAndStartANewGame()
        {
            using (var form = Start())
            {
                var view = View(form);
                var presenter = Presenter(view);
                // Undo at the start changes nothing.
                Press(view, "btUndo");
                Assert.Equal(Start3x3, presenter.Game.Position);
                Move(view, "c3", "c4");
                Press(view, "btUndo");
                Assert.Equal(Start3x3, presenter.Game.Position);
                // Undoing White's only move also clears White's last-move label.
                Assert.Equal("", Label(view, "lblWhiteLastMove").Text);
                // Column 0, row 5 from the top is a3; its only move is the step to a4, which the
                // hint shows.
                ClickCell(view, 0, 5);
                Press(view, "btHint");
                Assert.Equal(Bit("a4"), presenter.Hints);
                // A second press hides the hint.
                Press(view, "btHint");
                Assert.Equal(0ul, presenter.Hints);
                Move(view, "c3", "c4");
                // New restores the start and clears the last-move text.
                Press(view, "btNew");
                Assert.Equal(Start3x3, presenter.Game.Position);
                Assert.Equal("", presenter.WhiteLastMove);
            }
        }

        [Fact]
        public void OnlyTheClockOfTheSideToMoveRuns()
        {
            using (var form = Start())
            {
                var presenter = Presenter(View(form));
                // Sleeps just over a second so the running clock shows 0:01.
                Thread.Sleep(1100);
                Assert.Equal("0:01", presenter.WhiteTime);
                Assert.Equal("0:00", presenter.BlackTime);
                // After White moves, White's clock stops and Black's starts.
                Move(View(form), "c3", "c4");
                Thread.Sleep(1100);
                Assert.Equal("0:01", presenter.WhiteTime);
                Assert.Equal("0:01", presenter.BlackTime);
                // New resets the clocks.
                Press(View(form), "btNew");
                Assert.Equal("0:00", presenter.WhiteTime);
            }
        }

        [Fact]
        public void RotateTurnsTheBoardAndSwapsTheCapturedStrips()
        {
            using (var form = Program.CreateWindow(new string[0], 240))
            {
                form.Show();
                var view = View(form);
                var presenter = Presenter(view);
                var upKilled = Field<TransparentBoardUnitsPanel>(view, "upKilled");
                // The captured strip holds up to nine items, one for each checker of a 3x3 side.
                Assert.Equal(9, upKilled.MaxItemCount);
                Assert.Same(presenter.KilledWhite, upKilled.DataSource);
                // The first menu item rotates the board.
                form.MainMenuStrip.Items[0].PerformClick();
                Assert.True(presenter.Rotated);
                // Rotation swaps which captured list each strip shows.
                Assert.Same(presenter.KilledBlack, upKilled.DataSource);
                Assert.Same(presenter.KilledWhite, Field<TransparentBoardUnitsPanel>(view, "bottomKilled").DataSource);
                // With the board turned, the top-right cell is a1.
                ClickCell(view, 7, 0);
                Assert.Equal(Bit("a1"), presenter.Selected);
            }
        }

        [Fact]
        public void PlainThemeSkinsThePanelsAndButtons()
        {
            using (var form = Program.CreateWindow(new string[0], 240))
            {
                var view = View(form);
                // The panels and buttons carry their images once the window is built, before it is
                // shown.
                Assert.NotNull(Field<PanelControl>(view, "upKilledPanel").BackgroundImage);
                Assert.NotNull(Field<PanelControl>(view, "bottomPanel").BackgroundImage);
                Assert.NotNull(Field<TransparentImageButton>(view, "btUndo").PushedImage);
                Assert.NotNull(Field<TransparentImageButton>(view, "btSave").FocusedImage);
            }
        }

        [Fact]
        public void SavedGameOpensAtStartWhereItWasLeft()
        {
            // Temp file the saved game is written to and read back from.
            string path = Path.GetTempFileName();
            using (var form = Start())
            {
                var view = View(form);
                // c3-c4 for White, then g7-g5 jumping g6 for Black, then a2-a4 jumping a3 for
                // White; Black is then to move at number 2.
                Move(view, "c3", "c4");
                Move(view, "g7", "g5");
                Move(view, "a2", "a4");
                Presenter(view).Save(path);
            }
            // Passing the variant and the file opens the saved game.
            using (var form = Start("3x3", path))
            {
                var view = View(form);
                var game = Presenter(view).Game;
                Assert.Equal(Start3x3[Side.White] ^ Bit("c3") ^ Bit("c4") ^ Bit("a2") ^ Bit("a4"), game.Position[Side.White]);
                Assert.Equal(Side.Black, game.ActiveSide);
                Assert.Equal(2, game.MoveNumber);
                // The two undos take back a2-a4 and g7-g5, so the loaded game keeps its moves and
                // not only its position.
                Press(view, "btUndo");
                Press(view, "btUndo");
                Assert.Equal(Start3x3[Side.White] ^ Bit("c3") ^ Bit("c4"), game.Position[Side.White]);
            }
        }

        [Fact]
        public void SavedGameWithAKingOrAMoveThatDoesNotFitIsRefused()
        {
            string path = Path.GetTempFileName();
            using (var form = Start())
            {
                Move(View(form), "c3", "c4");
                Presenter(View(form)).Save(path);
            }
            string[] lines = File.ReadAllLines(path);
            // After this edit to the saved text, loading reports the king refusal and leaves the
            // game at its start position.
            File.WriteAllLines(path, lines.Select(line => line.Replace("www", "wwW")));
            using (var form = Start("3x3", path))
            {
                Assert.Equal("Only men may stand on the board", Label(View(form), "lblGameStatus").Text);
                Assert.Equal(Start3x3, Presenter(View(form)).Game.Position);
            }
            // An extra line holding 3 after the saved moves makes loading fail on the move check,
            // and the game is left with no moves.
            File.WriteAllLines(path, lines.Concat(new[] { "3" }));
            using (var form = Start("3x3", path))
            {
                Assert.Equal("Move does not correspond to the current situation", Label(View(form), "lblGameStatus").Text);
                Assert.Equal(0, Presenter(View(form)).Game.Moves.Count);
            }
        }
    }
}
