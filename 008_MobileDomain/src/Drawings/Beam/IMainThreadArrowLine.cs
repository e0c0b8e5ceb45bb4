namespace Mobile.Domain.Drawings.Beam
{
    /// <summary>
    /// An arrow line: a beam drawn with an arrow head at its end point.
    /// </summary>
    public interface IMainThreadArrowLine : IMainThreadBeam
    {
    }
}
