namespace Corners.Engine {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The two sides: White and Black.
    /// </summary>
    internal enum Side
    {
        _6He,
        _7He
    }

    /// <summary>
    /// Where a game stands after a move: it goes on, White wins, Black wins, or it is a draw.
    /// </summary>
    internal enum MoveOutcome
    {
        _4Ce,
        _5Ce,
        _6Ce,
        _7Ce
    }

    /// <summary>
    /// A judged position: its outcome and, where the rules explain it, a message.
    /// </summary>
    internal class MoveResult
    {
        public MoveResult(MoveOutcome outcome):this(outcome,null)
        {
        }

        public MoveResult(MoveOutcome outcome,string message)
        {
            _7Be=outcome;
            Message=message;
        }

        public MoveOutcome _7Be
        {
            get;
            private set;
        }

        public string Message
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Piece kinds: a man, and a king, which a setup may hold though corners plays none.
    /// </summary>
    internal enum _9Hg
    {
        _2re,
        King
    }

    /// <summary>
    /// One piece: its side, its kind, and whether it has been captured.
    /// </summary>
    internal struct PieceRef
    {
        public PieceRef(Side side,_9Hg kind,bool captured)
        {
            Side=side;
            Kind=kind;
            Captured=captured;
        }

        public Side Side
        {
            get;
        }

        public _9Hg Kind
        {
            get;
        }

        public bool Captured
        {
            get;
        }
    }

    /// <summary>
    /// A board's columns and rows, or one square's column and row counted from 0 (a1 is (0,0)).
    /// </summary>
    internal struct BoardSize
    {
        public BoardSize(int x,int y)
        {
            X=x;
            Y=y;
        }

        public int X
        {
            get;
        }

        public int Y
        {
            get;
        }
    }

    /// <summary>
    /// A position as one bitboard a side, bit index row*8+column.
    /// </summary>
    internal struct _8Sg
    {
        private ulong white;
        private ulong black;

        public _8Sg(ulong white,ulong black)
        {
            this.white=white;
            this.black=black;
        }

        public ulong this[Side side]
        {
            get
            {
                return side==Side._6He?white:black;
            }
            set
            {
                if(side==Side._6He)
                {
                    white=value;
                }
                else
                {
                    black=value;
                }
            }
        }

        /// <summary>
        /// The occupied squares.
        /// </summary>
        public ulong _6Ze()
        {
            return white|black;
        }

        /// <summary>
        /// The empty squares.
        /// </summary>
        public ulong _7Ze()
        {
            return ~(white|black);
        }
    }

    /// <summary>
    /// A setup: the pieces someone placed, counted by side and checked by kind.
    /// </summary>
    internal class _8Hg
    {
        private readonly List<PieceRef>pieces=new List<PieceRef>();

        public void Add(PieceRef piece)
        {
            pieces.Add(piece);
        }

        /// <summary>
        /// The number of White's pieces.
        /// </summary>
        public int _7pe
        {
            get
            {
                return pieces.FindAll(piece=>piece.Side==Side._6He).Count;
            }
        }

        /// <summary>
        /// The number of Black's pieces.
        /// </summary>
        public int _8pe
        {
            get
            {
                return pieces.FindAll(piece=>piece.Side==Side._7He).Count;
            }
        }

        /// <summary>
        /// True when every piece is of the given kind.
        /// </summary>
        public bool _4pe(_9Hg kind)
        {
            return pieces.TrueForAll(piece=>piece.Kind==kind);
        }
    }

    /// <summary>
    /// A setup that the rules refuse.
    /// </summary>
    internal class _9Ng:Exception
    {
        public _9Ng(string message):base(message)
        {
        }
    }
}
