namespace Corners.Rules {
    using _6;
    using _0a._2a;

    /// <summary>
    /// Receives the moves that CornersMoveGenerator finds: steps, and each landing of a jump chain.
    /// </summary>
    internal interface IMoveCollection
    {
        void AddMove(Side side,ulong from,ulong target);
        void AddChainMove(Side side,ref BitWorkList<ulong>chain,ulong target);
    }
}
