/*
 * Moves whole sets of squares one step up, down, left or right, and converts between a square and
 * its bit.
 */
namespace Corners.Bits {
    using Corners.Engine;

    /// <summary>
    /// Shared movers and the shifts behind them, on bitboards with bit index row*8+column.
    /// </summary>
    internal static class BitOps
    {
        private const ulong FileA=0x0101010101010101ul;
        private const ulong FileH=0x8080808080808080ul;

        public static readonly UpMover Up=new UpMover();
        public static readonly DownMover Down=new DownMover();
        public static readonly RightMover Right=new RightMover();
        public static readonly LeftMover Left=new LeftMover();

        /// <summary>
        /// Row 0 bits fall off here, and row 7 bits fall past bit 63 in ShiftUp.
        /// </summary>
        public static ulong ShiftDown(ulong squares)
        {
            return squares>>8;
        }

        public static ulong ShiftUp(ulong squares)
        {
            return squares<<8;
        }

        /// <summary>
        /// Masking drops bits wrapped from column 0 into the row below, e.g. bit 8 (a2) becomes bit
        /// 7, then cleared.
        /// </summary>
        public static ulong ShiftLeft(ulong squares)
        {
            return (squares>>1)&~FileH;
        }

        public static ulong ShiftRight(ulong squares)
        {
            // Likewise bit 7 shifted gives bit 8 on column 0, which the mask clears.
            return (squares<<1)&~FileA;
        }

        /// <summary>
        /// The square of a one-bit set.
        /// </summary>
        public static BoardSize SquareOf(ulong bit)
        {
            int index=0;
            // Counts up until the shifted value is 1, e.g. 0x20 gives index 5, square (5,0); 0
            // gives (0,0).
            while((bit>>index)>1)
            {
                index++;
            }
            return new BoardSize(index%8,index/8);
        }

        public static int BitIndex(BoardSize square)
        {
            return square.Y*8+square.X;
        }
    }
}
