namespace Apex
{
    /// <summary>
    /// A curve segment that can make up a block of an alignment's gradient (GradientBlock).
    /// </summary>
    public interface IGradientSegment
    {
    }
}
