namespace Corners.Bits {
    using Corners.Engine;

    /// <summary>
    /// Shared movers and the shifts behind them, on bitboards with bit index row*8+column.
    /// </summary>
    internal static class BitOps
    {
        private const ulong FileA=0x0101010101010101ul;
        private const ulong FileH=0x8080808080808080ul;

        public static readonly UpMover _1Xd=new UpMover();
        public static readonly DownMover _4Xd=new DownMover();
        public static readonly RightMover _7Xd=new RightMover();
        public static readonly LeftMover _8Xd=new LeftMover();

        /// <summary>
        /// The squares whose neighbour one step up is in the set.
        /// </summary>
        public static ulong _6Ud(ulong squares)
        {
            return squares>>8;
        }

        /// <summary>
        /// The squares whose neighbour one step down is in the set.
        /// </summary>
        public static ulong _0Vd(ulong squares)
        {
            return squares<<8;
        }

        /// <summary>
        /// The squares whose neighbour one step right is in the set.
        /// </summary>
        public static ulong _4Vd(ulong squares)
        {
            return (squares>>1)&~FileH;
        }

        /// <summary>
        /// The squares whose neighbour one step left is in the set.
        /// </summary>
        public static ulong _6Vd(ulong squares)
        {
            return (squares<<1)&~FileA;
        }

        /// <summary>
        /// The square of a one-bit set.
        /// </summary>
        public static BoardSize _7Vd(ulong bit)
        {
            int index=0;
            while((bit>>index)>1)
            {
                index++;
            }
            return new BoardSize(index%8,index/8);
        }

        /// <summary>
        /// The bit index of a square.
        /// </summary>
        public static int _4Ud(BoardSize square)
        {
            return square.Y*8+square.X;
        }
    }
}
