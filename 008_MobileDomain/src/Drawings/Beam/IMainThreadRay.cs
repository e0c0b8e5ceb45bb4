namespace Mobile.Domain.Drawings.Beam
{
    /// <summary>
    /// A ray: a beam that starts at its first point and runs on through the second.
    /// </summary>
    public interface IMainThreadRay : IMainThreadBeam
    {
    }
}
