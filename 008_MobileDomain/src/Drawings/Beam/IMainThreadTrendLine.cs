namespace Mobile.Domain.Drawings.Beam
{
    /// <summary>
    /// A trend line: a beam between two points.
    /// </summary>
    public interface IMainThreadTrendLine : IMainThreadBeam
    {
    }
}
