/*
 * Generates and judges moves for Corners on an 8x8 bitboard. A checker either steps one square
 * orthogonally or chains jumps over occupied neighbours onto empty squares. The static
 * CollectMoves is the single generator and feeds one of two collectors: a BitMoveBuffer, which
 * keeps each move as a ulong with its origin and final landing bits set, or a MoveRecorder, which
 * builds full Move objects. Both are filled in the same order, so FindMove turns an encoding into
 * a Move by matching indexes. ApplyMove toggles those bits, and CheckMove compares the board with
 * the start position to decide the outcome.
 */
namespace Corners.Rules {
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using Corners.Engine;
    using Corners.Bits;

    internal class CornersMoveGenerator:BoardGame<BitBoard, ulong>,IMoveCollector<BitBoard,ulong,BitMoveBuffer>,IMoveDescriber<BitBoard,ulong>,IMoveEncoder,IGameRules
    {
        /// <summary>
        /// The static CheckMove uses this as the move number from which a side still holding any of
        /// its own starting squares loses.
        /// </summary>
        private const int MaxMoves=30;
        private static readonly BoardSize BoardDimensions=new BoardSize(8,8);

        private static readonly BitSetPool<ulong>ChainPool=new BitSetPool<ulong>(128);

        /// <summary>
        /// This board is both the initial board and the fixed reference for setup counts, arrival
        /// checks and home checks.
        /// </summary>
        private BitBoard startPosition;

        public CornersMoveGenerator(BitBoard position)
        {
            startPosition=position;
        }

        public override MoveBuilder GenerateMoves(Side side,BitBoard position,int number)
        {
            MoveBuilder variants=new MoveBuilder(side,number);
            MoveRecorder movesCollector=new MoveRecorder(variants);

            CollectMoves(side,position,ref movesCollector);

            return variants;
        }

        protected override BoardSize GetBoardSize()
        {
            return BoardDimensions;
        }

        /// <summary>
        /// Возвращает множество возможных ходов для данной позиции
        /// </summary>
        public BitMoveBuffer CollectMoves(Side side,BitBoard position)
        {
            BitMoveBuffer movesCollector=BitMoveBuffer.Create();
            // This goes through the same generator as GenerateMoves, so index i here is the same
            // move as index i there. The caller disposes the buffer to release its store.
            CollectMoves(side,position,ref movesCollector);

            return movesCollector;
        }

        protected override ulong GetMoveAt(Side side,BitBoard position,int index)
        {
            BitMoveBuffer movesCollector=BitMoveBuffer.Create();
            CollectMoves(side,position,ref movesCollector);
            if(index>=movesCollector.Count)
            {
                // The buffer is disposed before throwing, so its pooled store is released on this
                // path as well.
                movesCollector.Dispose();
                throw new ArgumentException("Index is out of range");
            }

            ulong move=movesCollector[index];
            movesCollector.Dispose();
            return move;
        }

        public override ulong MoveToBits(Side side,BitBoard position,Move move)
        {
            return this.MoveToBits(move);
        }

        public ulong MoveToBits(Move move)
        {
            // One bit is set for the origin square and one for the landing square, the same shape
            // as the buffer's entries. For example, an origin at bit 3 and a landing at bit 11
            // give 0x808.
            return 0x1ul<<BitOps.BitIndex(move.From())|0x1ul<<BitOps.BitIndex(move.To());
        }

        public override Move FindMove(Side side,BitBoard position,ulong bits)
        {
            BitMoveBuffer movesCollector=BitMoveBuffer.Create();
            CollectMoves(side,position,ref movesCollector);

            // A bits value that is not one of the generated origin|landing pairs gives -1.
            int move=movesCollector.IndexOf(bits);
            movesCollector.Dispose();
            if(move<0)
            {
                throw new Exception("Move does not correspond to the current situation");
            }

            // The moves are regenerated as Move objects, and the shared order makes this index
            // select the move whose encoding was found.
            MoveBuilder variantsCollector=this.GenerateMoves(side,position,0);

            return variantsCollector[move];
        }
        public string DescribeMove(Side side,BitBoard position,int number,ulong bits)
        {
            return this.FindMove(side,position,bits).Notation();
        }

        public override void ValidateSetup(Setup setup,Side side)
        {
            // The counts come from the generator's start position, and each mismatch message
            // receives the count actually found there.
            int amountOfWhiteCheckersOnBoard=BitMath.CountBits(startPosition[Side.White]);
            if(amountOfWhiteCheckersOnBoard!=setup.WhiteCount)
            {
                throw new SetupException(string.Format(RuleMessages.WhiteCheckersMissing,amountOfWhiteCheckersOnBoard));
            }

            int amountOfBlackCheckersOnBoard=BitMath.CountBits(startPosition[Side.Black]);
            if(amountOfBlackCheckersOnBoard!=setup.BlackCount)
            {
                throw new SetupException(string.Format(RuleMessages.BlackCheckersMissing,amountOfBlackCheckersOnBoard));
            }

            if(!setup.AllOfKind(PieceKind.Man))
            {
                throw new SetupException(RuleMessages.OnlyMenMustPresent);
            }
        }

        protected override BitBoard GetBoard()
        {
            return startPosition;
        }

        protected override Side GetActiveSide()
        {
            return Side.White;
        }

        /// <summary>
        /// The mover's bits toggle: its start goes off and its landing on.
        /// </summary>
        protected override BitBoard ApplyMove(BitBoard position,Side side,ulong bits)
        {
            // This relies on the origin bit being set and the landing bit being clear for this
            // side. The opponent's set is left as it is, since a jump removes nothing.
            position[side]^=bits;
            return position;
        }

        private static void CollectMoves<TMoveCollection>(Side side,BitBoard position,ref TMoveCollection collection)
        where TMoveCollection:IMoveCollection
        {
            // occupied covers both sides, so a checker may jump over its own pieces or the
            // opponent's.
            ulong occupied=position.Occupied();
            ulong empty=position.Empty();
            ulong checkers=position[side];

            // Single steps are added first, in Up, Down, Right, Left order. FindMove needs every
            // collector to receive moves in this same order.
            AddSimpleMoves<UpMover,TMoveCollection>(side,empty,checkers,BitOps.Up,ref collection);
            AddSimpleMoves<DownMover,TMoveCollection>(side,empty,checkers,BitOps.Down,ref collection);
            AddSimpleMoves<RightMover,TMoveCollection>(side,empty,checkers,BitOps.Right,ref collection);
            AddSimpleMoves<LeftMover,TMoveCollection>(side,empty,checkers,BitOps.Left,ref collection);

            BitWorkList<ulong> chain=new BitWorkList<ulong>(ChainPool);
            try
            {
                // Origins are pre-filtered here: shifting empty one square, masking with occupied
                // and shifting again marks squares that have an occupied neighbour with an empty
                // square just beyond it. Only checkers with at least one jump start a search.
                ulong startCheckers=checkers&
                (
                    BitOps.ShiftDown(BitOps.ShiftDown(empty)&occupied)
                    |
BitOps.ShiftUp(BitOps.ShiftUp(empty)&occupied)
                    |
BitOps.ShiftLeft(BitOps.ShiftLeft(empty)&occupied)
                    |
BitOps.ShiftRight(BitOps.ShiftRight(empty)&occupied)
                );
                while(startCheckers!=0)
                {
                    ulong from=BitMath.LowestBit(startCheckers);

                    ulong over=from;
                    // target serves as the visited set for this origin. It is seeded with the
                    // origin so no chain records a move back to its start, and each landing square
                    // is recorded at most once per origin.
                    ulong target=from;

                    chain.Push(from);
                    while(true)
                    {
                        over=chain.Peek();
                        // This is a depth-first search. The first direction that reaches an
                        // unvisited square records a move, pushes that square and continues from
                        // it.
                        if(
                            TryAddJump<UpMover,TMoveCollection>(side,empty,occupied,over,BitOps.Up,ref target,ref chain,ref collection) ||
TryAddJump<DownMover,TMoveCollection>(side,empty,occupied,over,BitOps.Down,ref target,ref chain,ref collection) ||
TryAddJump<RightMover,TMoveCollection>(side,empty,occupied,over,BitOps.Right,ref target,ref chain,ref collection) ||
TryAddJump<LeftMover,TMoveCollection>(side,empty,occupied,over,BitOps.Left,ref target,ref chain,ref collection)
                        )
                        {
                            continue;
                        }
                        // When no new square is reachable from the top one, the search backtracks.
                        // It ends once the origin itself has been popped.
                        chain.Pop();
                        if(chain.IsEmpty())
                        {
                            break;
                        }
                    }

                    startCheckers^=from;
                }
            }
            finally
            {
                // The chain's storage is released even if a collector throws.
                chain.Dispose();
            }
        }

        public override MoveResult CheckMove(BitBoard position,Side side,int number)
        {
            return CheckMove(startPosition,side,position,this.moveNumber);
        }
        private static MoveResult CheckMove(BitBoard start,Side side,BitBoard current,int moveNumber)
        {
            // A side has arrived when its checker set equals the other side's starting set
            // exactly, so being one checker short of the corner does not count.
            bool blackArrived=current[Side.Black]==start[Side.White];

            // White's arrival is checked only when side is White.
            if(side==Side.White)
            {
                bool whiteArrived=current[Side.White]==start[Side.Black];

                if(whiteArrived&&blackArrived)
                {
                    return new MoveResult(MoveOutcome.Draw);
                }
                if(whiteArrived)
                {
                    return new MoveResult(MoveOutcome.WhiteWins);
                }
            }

            if(blackArrived)
            {
                return new MoveResult(MoveOutcome.BlackWins);
            }

            // From move 26 on, a side with any checker still on its own starting squares gets a
            // message, and from MaxMoves it loses. For example, at move 27 with only Black at home
            // the result is InProgress plus the message, and at move 30 it is WhiteWins. If both
            // sides are at home, the result is InProgress with no message.
            if(moveNumber>25)
            {
                bool blackAtHome=(current[Side.Black]&start[Side.Black])!=0;
                bool whiteAtHome=(current[Side.White]&start[Side.White])!=0;

                if(blackAtHome&&whiteAtHome)
                {
                    return new MoveResult(MoveOutcome.InProgress);
                }
                if(blackAtHome)
                {
                    return new MoveResult(moveNumber>=MaxMoves?MoveOutcome.WhiteWins:MoveOutcome.InProgress,string.Format(RuleMessages.BlackStillHomeOnMove,moveNumber));
                }
                if(whiteAtHome)
                {
                    return new MoveResult(moveNumber>=MaxMoves?MoveOutcome.BlackWins:MoveOutcome.InProgress,string.Format(RuleMessages.WhiteStillHomeOnMove,moveNumber));
                }
            }

            return new MoveResult(MoveOutcome.InProgress);
        }

        protected override MovePath BuildPath(LinkedList<ulong>steps)
        {
            MovePath result=new MovePath();
            foreach(ulong step in steps)
            {
                result.AddStep(PathStepConverter.FromBits(step));
            }

            return result;
        }

        protected override void ReadPath(LinkedList<ulong>steps,MovePath path)
        {
            // steps is cleared first so it ends up holding only the path's steps, in path order.
            steps.Clear();

            foreach(PathStep step in path)
            {
                steps.AddLast(PathStepConverter.ToBits(step));
            }
        }

        private static void AddSimpleMoves<TMover,TMoveCollection>(Side side,ulong empty,ulong checkers,TMover mover,ref TMoveCollection collection)
        where TMover:IMover<ulong>
        where TMoveCollection:IMoveCollection
        {
            // Shifting the empty set back one square with Behind marks the squares from which a
            // checker would step onto an empty square. ANDing with checkers keeps only this side's
            // movers.
            ulong neighbours=mover.Behind(empty)&checkers;
            while(neighbours!=0)
            {
                ulong from=BitMath.LowestBit(neighbours);

                ulong target=mover.Ahead(from);
                collection.AddMove(side,from,target);

                neighbours^=from;
            }
        }

        private static bool TryAddJump<TMover,TMoveCollection>(Side side,ulong empty,ulong occupied,ulong from,TMover mover,ref ulong visited,ref BitWorkList<ulong>chain,ref TMoveCollection collection)
        where TMover:IMover<ulong>
        where TMoveCollection:IMoveCollection
        {
            // This is true when from has an occupied square one step ahead and an empty square two
            // steps ahead.
            if((mover.Behind(mover.Behind(empty)&occupied)&from)!=0)
            {
                ulong target=mover.AheadBy(from,2);
                // A landing already reached from this origin returns false, so the caller tries
                // the next direction.
                if((visited&target)!=0)
                {
                    return false;
                }

                visited|=target;
                // The move is recorded before the push, so the collector sees the chain from the
                // origin to the current square, with target as the new landing.
                collection.AddChainMove(side,ref chain,target);
                chain.Push(target);

                return true;
            }

            return false;
        }

    public MoveOutcome GetMoveResult(Side side,BitBoard position,int number)
        {
            return CheckMove(position,side,number).Outcome;
        }

    public MoveOutcome GetDefaultResult(Side side,BitBoard position)
        {
            return MoveOutcome.Draw;
        }
    }

    /// <summary>
    /// Each entry is an origin|landing ulong held in a store drawn from a shared pool. Create sets
    /// the buffer up, TryGetNext walks it in insertion order, and Dispose releases the store.
    /// </summary>
    internal struct BitMoveBuffer:IMoveCollection,IMoveSequence<ulong>,System.IDisposable
    {
        private static readonly BitSetPool<ulong>Pool=new BitSetPool<ulong>(256);

        private BitStore<ulong>store;
        /// <summary>
        /// A value of -1 means nothing has been read yet, so the first TryGetNext reads index 0.
        /// </summary>
        private int position;

        public static BitMoveBuffer Create()
        {
            return new BitMoveBuffer()
            {
                store=new BitStore<ulong>(Pool),
                position=-1,
            };
        }

        public ulong this[int index]
        {
            get
            {
                return this.store[index];
            }
        }

        public void AddMove(Side side,ulong from,ulong target)
        {
            this.store.Add(from|target);
        }

        public void AddChainMove(Side side,ref BitWorkList<ulong>chain,ulong target)
        {
            // Only the chain's bottom (the origin) and the final landing are kept, so a chain is
            // encoded like a single step from its origin to target.
            this.store.Add(chain.Bottom()|target);
        }

        public int IndexOf(ulong bits)
        {
            return this.store.IndexOf(bits);
        }
        public int Count
        {
            get
            {
                return this.store.Count;
            }
        }
        public void Reset()
        {
            this.store.Clear();
            this.position=-1;
        }
        public bool IsEmpty
        {
            get
            {
                return this.store.IsEmpty();
            }
        }
        public bool HasSingleMove
        {
            get
            {
                return this.store.Count==1;
            }
        }
        public bool TryGetNext(out ulong bits)
        {
            // The cursor advances before reading, and once it is past the end the call returns
            // false with bits set to 0.
            this.position+=1;
            if(this.position>=this.store.Count)
            {
                bits=0;
                return false;
            }
            else
            {
                bits=this.store[this.position];
                return true;
            }
        }
        public void Dispose()
        {
            this.store.Dispose();
        }
    }
}
