namespace Corners.Engine {
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// One hop of a move: the piece and the squares it leaves and reaches.
    /// </summary>
    internal struct MoveStep
    {
        public MoveStep(PieceRef piece,BoardSize from,BoardSize to)
        {
            Piece=piece;
            From=from;
            To=to;
        }

        public PieceRef Piece
        {
            get;
        }

        public BoardSize From
        {
            get;
        }

        public BoardSize To
        {
            get;
        }
    }

    /// <summary>
    /// Makes move steps.
    /// </summary>
    internal static class MoveFactory
    {
        public static MoveStep CreateStep(PieceRef piece,BoardSize from,BoardSize to)
        {
            return new MoveStep(piece,from,to);
        }
    }

    /// <summary>
    /// A move as its steps in order; a jump chain has one step a jump.
    /// </summary>
    internal class Move
    {
        private readonly List<MoveStep>steps=new List<MoveStep>();

        public void AddStep(MoveStep step)
        {
            steps.Add(step);
        }

        /// <summary>
        /// The square the move starts from.
        /// </summary>
        public BoardSize From()
        {
            return steps[0].From;
        }

        /// <summary>
        /// The square the move ends on.
        /// </summary>
        public BoardSize To()
        {
            return steps[steps.Count-1].To;
        }

        /// <summary>
        /// The squares the move passes, named a1..h8 and joined by '-', as "a1-c1-c3".
        /// </summary>
        public string Notation()
        {
            return string.Join("-",new[]{From()}.Concat(steps.Select(step=>step.To)).Select(square=>(char)('a'+square.X)+(square.Y+1).ToString()));
        }
    }

    /// <summary>
    /// The moves one side may play at one move number.
    /// </summary>
    internal class MoveBuilder:List<Move>
    {
        public MoveBuilder(Side side,int number)
        {
            Side=side;
            Number=number;
        }

        public Side Side
        {
            get;
        }

        public int Number
        {
            get;
        }

        public void AddMove(Move move)
        {
            Add(move);
        }
    }

    /// <summary>
    /// Bit counting on bitboards.
    /// </summary>
    internal static class BitMath
    {
        public static int CountBits(ulong bits)
        {
            int count=0;
            for(;bits!=0;bits&=bits-1)
            {
                count++;
            }
            return count;
        }

        public static ulong LowestBit(ulong bits)
        {
            return bits&(~bits+1);
        }
    }
}
