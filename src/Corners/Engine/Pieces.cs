namespace Corners.Engine {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The two sides: White and Black.
    /// </summary>
    internal enum Side
    {
        White,
        Black
    }

    /// <summary>
    /// Where a game stands after a move: it goes on, White wins, Black wins, or it is a draw.
    /// </summary>
    internal enum MoveOutcome
    {
        InProgress,
        WhiteWins,
        BlackWins,
        Draw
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
            Outcome=outcome;
            Message=message;
        }

        public MoveOutcome Outcome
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
    internal enum PieceKind
    {
        Man,
        King
    }

    /// <summary>
    /// One piece: its side, its kind, and whether it has been captured.
    /// </summary>
    internal struct PieceRef
    {
        public PieceRef(Side side,PieceKind kind,bool captured)
        {
            Side=side;
            Kind=kind;
            Captured=captured;
        }

        public Side Side
        {
            get;
        }

        public PieceKind Kind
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
    internal struct BitBoard
    {
        private ulong white;
        private ulong black;

        public BitBoard(ulong white,ulong black)
        {
            this.white=white;
            this.black=black;
        }

        public ulong this[Side side]
        {
            get
            {
                return side==Side.White?white:black;
            }
            set
            {
                if(side==Side.White)
                {
                    white=value;
                }
                else
                {
                    black=value;
                }
            }
        }

        public ulong Occupied()
        {
            return white|black;
        }

        public ulong Empty()
        {
            return ~(white|black);
        }
    }

    /// <summary>
    /// A setup: the pieces someone placed, counted by side and checked by kind.
    /// </summary>
    internal class Setup
    {
        private readonly List<PieceRef>pieces=new List<PieceRef>();

        public void Add(PieceRef piece)
        {
            pieces.Add(piece);
        }

        public int WhiteCount
        {
            get
            {
                return pieces.FindAll(piece=>piece.Side==Side.White).Count;
            }
        }

        public int BlackCount
        {
            get
            {
                return pieces.FindAll(piece=>piece.Side==Side.Black).Count;
            }
        }

        /// <summary>
        /// True when every piece is of the given kind.
        /// </summary>
        public bool AllOfKind(PieceKind kind)
        {
            return pieces.TrueForAll(piece=>piece.Kind==kind);
        }
    }

    /// <summary>
    /// A setup that the rules refuse.
    /// </summary>
    internal class SetupException:Exception
    {
        public SetupException(string message):base(message)
        {
        }
    }
}
