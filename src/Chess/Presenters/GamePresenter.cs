using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Corners.Bits;
using Corners.Engine;
using Corners.Rules;

namespace Chess.Presenters
{
    /// <summary>
    /// Joins a corners game to its views: the clicks on squares, the commands, the labels and the
    /// clocks. PropertyChanged follows every change, named "Rotated" for Rotate and "" otherwise.
    /// </summary>
    class GamePresenter : INotifyPropertyChanged
    {
        private readonly string filter;
        private bool hints;
        private bool over;
        private string[] lastMoves;
        private TimeSpan[] spent;
        private DateTime turnStarted;

        public GamePresenter(CornersMoveGenerator game, string filter)
        {
            Game = game;
            this.filter = filter;
            NewGame();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public CornersMoveGenerator Game { get; }

        /// <summary>
        /// The chosen checker's bit, 0 when none.
        /// </summary>
        public ulong Selected { get; private set; }

        public bool Rotated { get; private set; }

        /// <summary>
        /// The number of checkers a side starts with.
        /// </summary>
        public int SideMaxItemCount => BitMath.CountBits(Game.Start[Side.White]);

        public BindingList<PieceRef> KilledWhite { get; } = new BindingList<PieceRef>();

        public BindingList<PieceRef> KilledBlack { get; } = new BindingList<PieceRef>();

        public string WhiteLastMove => lastMoves[(int)Side.White];

        public string BlackLastMove => lastMoves[(int)Side.Black];

        public string WhiteTime => Clock(Side.White);

        public string BlackTime => Clock(Side.Black);

        public string Status { get; private set; }

        /// <summary>
        /// While hints are on, the landings of the chosen checker; else 0.
        /// </summary>
        public ulong Hints
        {
            get
            {
                ulong landings = 0;
                if (!hints || Selected == 0)
                    return landings;
                BitMoveBuffer moves = Game.CollectMoves(Game.ActiveSide, Game.Position);
                for (int index = 0; index < moves.Count; index++)
                    if ((moves[index] & Selected) != 0)
                        landings |= moves[index] & ~Selected;
                moves.Dispose();
                return landings;
            }
        }

        /// <summary>
        /// Selects a checker of the side to move, or plays the selected checker's move that lands
        /// here; does nothing once the game is over.
        /// </summary>
        public void ClickSquare(BoardSize square)
        {
            if (over)
                return;
            ulong bit = 1ul << BitOps.BitIndex(square);
            Side side = Game.ActiveSide;
            if ((Game.Position[side] & bit) != 0)
                Selected = bit;
            else
            {
                BitMoveBuffer moves = Game.CollectMoves(side, Game.Position);
                int index = moves.IndexOf(Selected | bit);
                moves.Dispose();
                if (Selected != 0 && index >= 0)
                {
                    lastMoves[(int)side] = Game.DescribeMove(side, Game.Position, Game.MoveNumber, Selected | bit);
                    Game.MakeMove(index);
                    spent[(int)side] += DateTime.Now - turnStarted;
                    turnStarted = DateTime.Now;
                }
                Selected = 0;
            }
            Changed("");
        }

        public void Undo()
        {
            Game.Undo();
            lastMoves[(int)Game.ActiveSide] = "";
            Selected = 0;
            Changed("");
        }

        public void ToggleHints()
        {
            hints = !hints;
            Changed("");
        }

        public void NewGame()
        {
            Game.NewGame();
            Selected = 0;
            lastMoves = new[] { "", "" };
            spent = new TimeSpan[2];
            turnStarted = DateTime.Now;
            Changed("");
        }

        public void SaveGame()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = filter })
                if (dialog.ShowDialog() == DialogResult.OK)
                    Save(dialog.FileName);
        }

        public void Rotate()
        {
            Rotated = !Rotated;
            Changed("Rotated");
        }

        /// <summary>
        /// Writes the game record: the start, rank 8 first, '.' empty, 'w' white, 'b' black; then
        /// one line a move played.
        /// </summary>
        public void Save(string path)
        {
            char[] squares = new char[64];
            for (int index = 0; index < 64; index++)
                squares[(7 - index / 8) * 8 + index % 8] = (Game.Start[Side.White] >> index & 1) != 0 ? 'w' : (Game.Start[Side.Black] >> index & 1) != 0 ? 'b' : '.';
            IEnumerable<string> board = Enumerable.Range(0, 8).Select(row => new string(squares, row * 8, 8));
            File.WriteAllLines(path, board.Concat(Game.SavePath().Select(step => step.Text)));
        }

        /// <summary>
        /// Opens a game record; a setup the rules refuse leaves the game as it was, a move that does
        /// not fit leaves a new game, each with its message in Status.
        /// </summary>
        public void Load(string path)
        {
            string[] lines = File.ReadAllLines(path);
            Setup setup = new Setup();
            BitBoard start = new BitBoard();
            for (int index = 0; index < 64; index++)
            {
                char square = lines[7 - index / 8][index % 8];
                if (square == '.')
                    continue;
                Side side = char.ToLower(square) == 'w' ? Side.White : Side.Black;
                setup.Add(new PieceRef(side, char.IsUpper(square) ? PieceKind.King : PieceKind.Man, false));
                start[side] |= 1ul << index;
            }
            MovePath moves = new MovePath();
            foreach (string line in lines.Skip(8))
                moves.AddStep(new PathStep(line));
            try
            {
                Game.ValidateSetup(setup, Side.White);
            }
            catch (SetupException error)
            {
                Changed("", error.Message);
                return;
            }
            try
            {
                Game.LoadPath(start, moves);
                Changed("");
            }
            catch (Exception error)
            {
                NewGame();
                Changed("", error.Message);
            }
        }

        private string Clock(Side side)
        {
            TimeSpan time = spent[(int)side];
            if (side == Game.ActiveSide && !over)
                time += DateTime.Now - turnStarted;
            return string.Format("{0}:{1:00}", (int)time.TotalMinutes, time.Seconds);
        }

        private void Changed(string name, string message = null)
        {
            MoveResult result = Game.CheckMove(Game.Position, Game.ActiveSide, Game.MoveNumber);
            BitMoveBuffer moves = Game.CollectMoves(Game.ActiveSide, Game.Position);
            // When the side to move has no move, the outcome is GetDefaultResult's.
            MoveOutcome outcome = moves.IsEmpty ? Game.GetDefaultResult(Game.ActiveSide, Game.Position) : result.Outcome;
            moves.Dispose();
            over = outcome != MoveOutcome.InProgress;
            string words = outcome == MoveOutcome.WhiteWins ? "White wins" : outcome == MoveOutcome.BlackWins ? "Black wins" : outcome == MoveOutcome.Draw ? "Draw" : null;
            Status = message ?? string.Join(" ", new[] { result.Message, words }.Where(text => text != null));
            foreach (Side side in new[] { Side.White, Side.Black })
            {
                BindingList<PieceRef> killed = side == Side.White ? KilledWhite : KilledBlack;
                killed.Clear();
                for (int count = BitMath.CountBits(Game.Position[side]); count < BitMath.CountBits(Game.Start[side]); count++)
                    killed.Add(new PieceRef(side, PieceKind.Man, true));
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
