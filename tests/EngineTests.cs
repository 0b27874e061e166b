/*
 * Unit tests drive CornersMoveGenerator directly on bitboards. Each test builds a game from a
 * start position with NewGame, reads its moves as notation strings, and plays them by list index
 * with MakeMove. It then checks the judging, setup and save-path rules. Squares are written as
 * names such as "c3" and turned into single bits by Bit, so every expected position is a union or
 * XOR of such bits. Start3x3, Bit and NewGame are shared with ProgramTests.
 */
using System;
using System.Linq;
using Corners.Bits;
using Corners.Engine;
using Corners.Rules;
using Xunit;

namespace Corners.Tests
{
    public class EngineTests
    {
        // The 3x3 start: White on a1-c3, Black on f6-h8.
        internal static readonly BitBoard Start3x3 = new BitBoard(0x070707ul, 0xE0E0E0ul << 40);
        // One checker a side: White on a1, Black on h8.
        static readonly BitBoard Lone = new BitBoard(1ul, 1ul << 63);

        /// <summary>
        /// Maps a name like "c3" to its bit at index row*8+column: rank '3' gives row 2 and file
        /// 'c' gives column 2, so the bit is 1 &lt;&lt; 18. By the same rule 0x070707 sets bits
        /// 0-2, 8-10 and 16-18.
        /// </summary>
        internal static ulong Bit(string square) => 1ul << ((square[1] - '1') * 8 + square[0] - 'a');

        /// <summary>
        /// Lists the notation of every move the side to move has, in the generator's order, at the
        /// game's current position and move number; tests pick moves by their index in this list.
        /// </summary>
        static string[] Moves(CornersMoveGenerator game) =>
            game.GenerateMoves(game.ActiveSide, game.Position, game.MoveNumber).Select(m => m.Notation()).ToArray();

        internal static CornersMoveGenerator NewGame(BitBoard start)
        {
            var game = new CornersMoveGenerator(start);
            // Each game handed out here is started with NewGame before any test uses it.
            game.NewGame();
            return game;
        }

        [Fact]
        public void StartListsStepsThenJumpsAndChainsNameTheirPath()
        {
            var game = NewGame(Start3x3);
            // At the start White's steps come first, up then right, then the jump from b1 over c1
            // to d1; only the first seven entries are checked.
            Assert.Equal(new[] { "a3-a4", "b3-b4", "c3-c4", "c1-d1", "c2-d2", "c3-d3", "b1-d1" }, Moves(game).Take(7));
            // CollectMoves must find as many moves as GenerateMoves lists.
            Assert.Equal(Moves(game).Length, game.CollectMoves(Side.White, game.Position).Count);

            // a1 jumps b1 to c1, then c2 to c3; h4 steps nowhere across the edge.
            var chain = NewGame(new BitBoard(Bit("a1") | Bit("h4"), Bit("b1") | Bit("c2")));
            // Every landing of a chain is its own move, so a1-c1 and a1-c1-c3 both follow the
            // steps; a1 has no step left or down and h4 none to the right.
            Assert.Equal(new[] { "a1-a2", "h4-h5", "h4-h3", "h4-g4", "a1-c1", "a1-c1-c3" }, Moves(chain));
            ulong bits = Bit("a1") | Bit("c3");
            // DescribeMove and FindMove take a move as the bits of its start and end squares, and
            // MoveToBits gives those bits back.
            Assert.Equal("a1-c1-c3", chain.DescribeMove(Side.White, chain.Position, 1, bits));
            Assert.Equal(bits, chain.MoveToBits(chain.FindMove(Side.White, chain.Position, bits)));
            // Index 6 is past the six listed moves, so MakeMove refuses it.
            Assert.Throws<ArgumentException>(() => chain.MakeMove(6));
        }

        [Fact]
        public void MovesSwitchSidesCountAfterBlackAndUndo()
        {
            var game = NewGame(Start3x3);
            // Undo with no move played leaves the start position as it was.
            game.Undo();
            Assert.Equal(Start3x3, game.Position);
            // Index 0 at the start is a3-a4.
            game.MakeMove(0);
            Assert.Equal(Side.Black, game.ActiveSide);
            // The move number reads 1 after White's move and 2 only after Black's reply.
            Assert.Equal(1, game.MoveNumber);
            // XOR with a3|a4 clears a3 and sets a4 in White's bits.
            Assert.Equal(Start3x3[Side.White] ^ (Bit("a3") | Bit("a4")), game.Position[Side.White]);
            var afterWhite = game.Position;
            game.MakeMove(0);
            Assert.Equal(Side.White, game.ActiveSide);
            Assert.Equal(2, game.MoveNumber);
            // Undo takes back only Black's reply and restores the side and number with it.
            game.Undo();
            Assert.Equal(afterWhite, game.Position);
            Assert.Equal(Side.Black, game.ActiveSide);
            Assert.Equal(1, game.MoveNumber);
        }

        [Fact]
        public void ArrivalsAreJudgedOnceBlackHasReplied()
        {
            var game = NewGame(Lone);
            // White on h8 and Black on a2: with Side.Black passed the result stays InProgress, and
            // with Side.White passed White's arrival wins.
            Assert.Equal(MoveOutcome.InProgress, game.GetMoveResult(Side.Black, new BitBoard(Bit("h8"), Bit("a2")), 1));
            Assert.Equal(MoveOutcome.WhiteWins, game.GetMoveResult(Side.White, new BitBoard(Bit("h8"), Bit("a2")), 1));
            // Both sides in each other's corner gives a draw; Black alone on a1 gives Black the
            // win.
            Assert.Equal(MoveOutcome.Draw, game.GetMoveResult(Side.White, new BitBoard(Bit("h8"), Bit("a1")), 1));
            Assert.Equal(MoveOutcome.BlackWins, game.GetMoveResult(Side.White, new BitBoard(Bit("b2"), Bit("a1")), 1));
            // At the Lone start GetDefaultResult answers Draw.
            Assert.Equal(MoveOutcome.Draw, game.GetDefaultResult(Side.White, game.Position));
        }

        [Fact]
        public void SideStillAtHomeIsWarnedAfterMove25AndLosesFromMove30()
        {
            var game = NewGame(Lone);
            // Plays the first listed move for each side until the number reaches 26.
            while (game.MoveNumber < 26)
                game.MakeMove(0);
            // Home is each side's Lone start corner: blackHome leaves Black on h8, and whiteHome
            // leaves White on a1.
            var blackHome = new BitBoard(Bit("b2"), Bit("h8"));
            var whiteHome = new BitBoard(Bit("a1"), Bit("g8"));
            // At move 26 a side still at home draws a warning message but no result.
            var result = game.CheckMove(blackHome, Side.White, 26);
            Assert.Equal(MoveOutcome.InProgress, result.Outcome);
            Assert.Equal("Black is still at home on move 26", result.Message);
            Assert.Equal("White is still at home on move 26", game.CheckMove(whiteHome, Side.White, 26).Message);
            // Both sides at home at move 26 is still InProgress.
            Assert.Equal(MoveOutcome.InProgress, game.GetMoveResult(Side.White, new BitBoard(Bit("a1"), Bit("h8")), 26));
            while (game.MoveNumber < 30)
                game.MakeMove(0);
            // From move 30 a side still at home loses: Black on h8 gives White the win, and White
            // on a1 gives Black the win.
            Assert.Equal(MoveOutcome.WhiteWins, game.GetMoveResult(Side.White, blackHome, 30));
            Assert.Equal(MoveOutcome.BlackWins, game.GetMoveResult(Side.White, whiteHome, 30));
        }

        [Fact]
        public void SetupWithOtherCountsOrAKingIsRefused()
        {
            var game = NewGame(Start3x3);
            // Builds a setup of the given counts, with the first White piece of the given kind. It
            // returns the refusal message, or null when ValidateSetup throws nothing.
            Func<int, int, PieceKind, string> refusal = (white, black, kind) =>
            {
                var setup = new Setup();
                for (int i = 0; i < white; i++)
                    setup.Add(new PieceRef(Side.White, i == 0 ? kind : PieceKind.Man, false));
                for (int i = 0; i < black; i++)
                    setup.Add(new PieceRef(Side.Black, PieceKind.Man, false));
                return Record.Exception(() => game.ValidateSetup(setup, Side.White))?.Message;
            };
            // Nine men a side, as in Start3x3, pass.
            Assert.Null(refusal(9, 9, PieceKind.Man));
            Assert.Equal("White must have 9 checkers on the board", refusal(8, 9, PieceKind.Man));
            Assert.Equal("Black must have 9 checkers on the board", refusal(9, 10, PieceKind.Man));
            Assert.Equal("Only men may stand on the board", refusal(9, 9, PieceKind.King));
        }

        [Fact]
        public void SavedPathLoadsToTheSameGameAndRefusesAMoveThatDoesNotFit()
        {
            var game = NewGame(Start3x3);
            // Plays b1-d1 (index 6), then Black's move at index 2, then White's first listed move;
            // Black is then to move at number 2.
            game.MakeMove(6);
            game.MakeMove(2);
            game.MakeMove(0);
            var loaded = new CornersMoveGenerator(Start3x3);
            // LoadPath replays the saved path from the start and must end on the same position,
            // side and number.
            loaded.LoadPath(Start3x3, game.SavePath());
            Assert.Equal(game.Position, loaded.Position);
            Assert.Equal(Side.Black, loaded.ActiveSide);
            Assert.Equal(2, loaded.MoveNumber);

            var path = game.SavePath();
            // Overwrites Black's saved step with a1|a2, though a1 holds White's checker there, so
            // loading fails with the message below.
            path[1] = PathStepConverter.FromBits(Bit("a1") | Bit("a2"));
            var error = Assert.ThrowsAny<Exception>(() => loaded.LoadPath(Start3x3, path));
            Assert.Equal("Move does not correspond to the current situation", error.Message);
        }
    }
}
