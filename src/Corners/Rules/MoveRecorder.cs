/*
 * Builds full Move objects for CollectMoves and appends them to the shared MoveBuilder in the
 * order the generator reports them. A simple move becomes one step, and a jump chain becomes one
 * step per jump, each step carrying a PieceRef for a man of the moving side.
 */
namespace Corners.Rules {
    using Corners.Engine;
    using Corners.Bits;

    internal class MoveRecorder:IMoveCollection
    {
        private MoveBuilder moves;

        public MoveRecorder(MoveBuilder variants)
        {
            moves=variants;
        }

        public void AddMove(Side side,ulong from,ulong target)
        {
            Move move=new Move();
            move.AddStep(MoveFactory.CreateStep(new PieceRef(side,PieceKind.Man,false),BitOps.SquareOf(from),BitOps.SquareOf(target)));

            this.moves.AddMove(move);
        }

        public void AddChainMove(Side side,ref BitWorkList<ulong>chain,ulong last)
        {
            Move move=new Move();
            BoardSize current=BitOps.SquareOf(chain.Bottom());
            // Entries are read from Count-2 down to 0, each step starting where the previous one
            // ended. A chain of 3 squares gives 2 loop steps plus the final step to last, 3 in
            // all.
            for(int index=chain.Count()-2;index>=0;index--)
            {
                BoardSize target=BitOps.SquareOf(chain.PeekAt(index));
                move.AddStep(MoveFactory.CreateStep(new PieceRef(side,PieceKind.Man,false),current,target));
                current=target;
            }

            move.AddStep(MoveFactory.CreateStep(new PieceRef(side,PieceKind.Man,false),current,BitOps.SquareOf(last)));

            moves.AddMove(move);
        }
    }
}
