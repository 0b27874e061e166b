namespace Corners.Rules {
    using Corners.Engine;
    using Corners.Bits;

    /// <summary>
    /// Receives the moves that CornersMoveGenerator finds: steps, and each landing of a jump chain.
    /// </summary>
    internal interface IMoveCollection
    {
        void AddMove(Side side,ulong from,ulong target);
        void AddChainMove(Side side,ref BitWorkList<ulong>chain,ulong target);
    }
}
