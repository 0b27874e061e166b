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
        T Behind(T squares);

        /// <summary>
        /// The set moved one step ahead.
        /// </summary>
        T Ahead(T squares);

        /// <summary>
        /// The set moved n steps ahead.
        /// </summary>
        T AheadBy(T squares,int n);
    }

    /// <summary>
    /// Moves squares up, towards rank 8.
    /// </summary>
    internal struct UpMover:IMover<ulong>
    {
        public ulong Behind(ulong squares)
        {
            return BitOps.ShiftDown(squares);
        }

        public ulong Ahead(ulong squares)
        {
            return BitOps.ShiftUp(squares);
        }

        public ulong AheadBy(ulong squares,int n)
        {
            return n==0?squares:AheadBy(Ahead(squares),n-1);
        }
    }

    /// <summary>
    /// Moves squares down, towards rank 1.
    /// </summary>
    internal struct DownMover:IMover<ulong>
    {
        public ulong Behind(ulong squares)
        {
            return BitOps.ShiftUp(squares);
        }

        public ulong Ahead(ulong squares)
        {
            return BitOps.ShiftDown(squares);
        }

        public ulong AheadBy(ulong squares,int n)
        {
            return n==0?squares:AheadBy(Ahead(squares),n-1);
        }
    }

    /// <summary>
    /// Moves squares right, towards the h file.
    /// </summary>
    internal struct RightMover:IMover<ulong>
    {
        public ulong Behind(ulong squares)
        {
            return BitOps.ShiftLeft(squares);
        }

        public ulong Ahead(ulong squares)
        {
            return BitOps.ShiftRight(squares);
        }

        public ulong AheadBy(ulong squares,int n)
        {
            return n==0?squares:AheadBy(Ahead(squares),n-1);
        }
    }

    /// <summary>
    /// Moves squares left, towards the a file.
    /// </summary>
    internal struct LeftMover:IMover<ulong>
    {
        public ulong Behind(ulong squares)
        {
            return BitOps.ShiftRight(squares);
        }

        public ulong Ahead(ulong squares)
        {
            return BitOps.ShiftLeft(squares);
        }

        public ulong AheadBy(ulong squares,int n)
        {
            return n==0?squares:AheadBy(Ahead(squares),n-1);
        }
    }
}
