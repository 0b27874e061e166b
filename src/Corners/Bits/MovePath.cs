namespace Corners.Bits {
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// One move of a game record: the move's bits in hex.
    /// </summary>
    internal struct PathStep
    {
        public PathStep(string text)
        {
            Text=text;
        }

        public string Text
        {
            get;
        }
    }

    /// <summary>
    /// Turns move bits into path steps and back.
    /// </summary>
    internal static class PathStepConverter
    {
        public static PathStep FromBits(ulong bits)
        {
            return new PathStep(bits.ToString("x"));
        }

        public static ulong ToBits(PathStep step)
        {
            return ulong.Parse(step.Text,NumberStyles.HexNumber);
        }
    }

    /// <summary>
    /// A game record: the moves played, in order.
    /// </summary>
    internal class MovePath:List<PathStep>
    {
        public void AddStep(PathStep step)
        {
            Add(step);
        }
    }
}
