namespace Corners.Engine {
    using Corners.Bits;

    /// <summary>
    /// Shifts a set of squares one way across the board; nothing wraps from one edge to the other.
    /// </summary>
    internal interface IMover<T>
    {
        /// <summary>
        /// The squares whose neighbour one step ahead is in the set.
        /// </summary>
        T _0Vc(T squares);

        /// <summary>
        /// The set moved one step ahead.
        /// </summary>
        T _2Vc(T squares);

        /// <summary>
        /// The set moved n steps ahead.
        /// </summary>
        T _3Vc(T squares,int n);
    }

    /// <summary>
    /// Moves squares up, towards rank 8.
    /// </summary>
    internal struct _5Fg:IMover<ulong>
    {
        public ulong _0Vc(ulong squares)
        {
            return BitOps._6Ud(squares);
        }

        public ulong _2Vc(ulong squares)
        {
            return BitOps._0Vd(squares);
        }

        public ulong _3Vc(ulong squares,int n)
        {
            return n==0?squares:_3Vc(_2Vc(squares),n-1);
        }
    }

    /// <summary>
    /// Moves squares down, towards rank 1.
    /// </summary>
    internal struct _6Fg:IMover<ulong>
    {
        public ulong _0Vc(ulong squares)
        {
            return BitOps._0Vd(squares);
        }

        public ulong _2Vc(ulong squares)
        {
            return BitOps._6Ud(squares);
        }

        public ulong _3Vc(ulong squares,int n)
        {
            return n==0?squares:_3Vc(_2Vc(squares),n-1);
        }
    }

    /// <summary>
    /// Moves squares right, towards the h file.
    /// </summary>
    internal struct _0Gg:IMover<ulong>
    {
        public ulong _0Vc(ulong squares)
        {
            return BitOps._4Vd(squares);
        }

        public ulong _2Vc(ulong squares)
        {
            return BitOps._6Vd(squares);
        }

        public ulong _3Vc(ulong squares,int n)
        {
            return n==0?squares:_3Vc(_2Vc(squares),n-1);
        }
    }

    /// <summary>
    /// Moves squares left, towards the a file.
    /// </summary>
    internal struct _9Fg:IMover<ulong>
    {
        public ulong _0Vc(ulong squares)
        {
            return BitOps._6Vd(squares);
        }

        public ulong _2Vc(ulong squares)
        {
            return BitOps._4Vd(squares);
        }

        public ulong _3Vc(ulong squares,int n)
        {
            return n==0?squares:_3Vc(_2Vc(squares),n-1);
        }
    }
}
