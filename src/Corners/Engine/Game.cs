namespace Corners.Engine {
    using System.Collections.Generic;

    using Corners.Bits;

    /// <summary>
    /// Lists every move a side has in a position, as a buffer of move bits.
    /// </summary>
    internal interface IMoveCollector<TPos,TBits,TBuffer>
    {
        TBuffer CollectMoves(Side side,TPos position);
    }

    /// <summary>
    /// Names a move given by its bits.
    /// </summary>
    internal interface IMoveDescriber<TPos,TBits>
    {
        string DescribeMove(Side side,TPos position,int number,TBits bits);
    }

    /// <summary>
    /// Turns a move into its bits.
    /// </summary>
    internal interface IMoveEncoder
    {
        ulong MoveToBits(Move move);
    }

    /// <summary>
    /// Judges a position, given the side now to move.
    /// </summary>
    internal interface IGameRules
    {
        MoveOutcome GetMoveResult(Side side,BitBoard position,int number);
        MoveOutcome GetDefaultResult(Side side,BitBoard position);
    }

    /// <summary>
    /// The game being played: its start, position, side to move and moves, with the rules left to a
    /// derived class.
    /// </summary>
    internal abstract class BoardGame<TPos,TBits>
    {
        /// <summary>
        /// The number of the move being played; it goes up once both sides have played.
        /// </summary>
        protected int moveNumber;

        private readonly LinkedList<TBits>moves=new LinkedList<TBits>();

        /// <summary>
        /// The position this game began from.
        /// </summary>
        public TPos Start
        {
            get;
            private set;
        }

        public TPos Position
        {
            get;
            private set;
        }

        /// <summary>
        /// The side to move.
        /// </summary>
        public Side ActiveSide
        {
            get;
            private set;
        }

        public int MoveNumber
        {
            get
            {
                return moveNumber;
            }
        }

        public BoardSize Size
        {
            get
            {
                return GetBoardSize();
            }
        }

        /// <summary>
        /// The moves played, in order.
        /// </summary>
        public LinkedList<TBits>Moves
        {
            get
            {
                return moves;
            }
        }

        public void NewGame()
        {
            moves.Clear();
            Restart(GetBoard());
        }

        /// <summary>
        /// Plays the move at this index of the side to move's move list.
        /// </summary>
        public void MakeMove(int index)
        {
            TBits bits=GetMoveAt(ActiveSide,Position,index);
            Play(bits);
            moves.AddLast(bits);
        }

        /// <summary>
        /// Takes the last move back, if there is one, by playing the others again from Start.
        /// </summary>
        public void Undo()
        {
            if(moves.Count==0)
            {
                return;
            }

            moves.RemoveLast();
            Restart(Start);
            foreach(TBits bits in moves)
            {
                Play(bits);
            }
        }

        public MovePath SavePath()
        {
            return BuildPath(moves);
        }

        /// <summary>
        /// Plays a saved game from start; a move that does not fit throws FindMove's exception.
        /// </summary>
        public void LoadPath(TPos start,MovePath path)
        {
            ReadPath(moves,path);
            Restart(start);
            foreach(TBits bits in moves)
            {
                FindMove(ActiveSide,Position,bits);
                Play(bits);
            }
        }

        private void Restart(TPos start)
        {
            Start=start;
            Position=start;
            ActiveSide=GetActiveSide();
            moveNumber=1;
        }

        private void Play(TBits bits)
        {
            Position=ApplyMove(Position,ActiveSide,bits);
            ActiveSide=ActiveSide==Side.White?Side.Black:Side.White;
            if(ActiveSide==GetActiveSide())
            {
                moveNumber++;
            }
        }

        public abstract MoveBuilder GenerateMoves(Side side,TPos position,int number);

        protected abstract BoardSize GetBoardSize();

        protected abstract TBits GetMoveAt(Side side,TPos position,int index);

        public abstract TBits MoveToBits(Side side,TPos position,Move move);

        public abstract Move FindMove(Side side,TPos position,TBits bits);

        /// <summary>
        /// Throws SetupException when the rules refuse the setup.
        /// </summary>
        public abstract void ValidateSetup(Setup setup,Side side);

        protected abstract TPos GetBoard();

        protected abstract Side GetActiveSide();

        public abstract MoveResult CheckMove(TPos position,Side side,int number);

        protected abstract MovePath BuildPath(LinkedList<TBits>steps);

        protected abstract void ReadPath(LinkedList<TBits>steps,MovePath path);

        /// <summary>
        /// The position after side plays bits.
        /// </summary>
        protected abstract TPos ApplyMove(TPos position,Side side,TBits bits);
    }
}
