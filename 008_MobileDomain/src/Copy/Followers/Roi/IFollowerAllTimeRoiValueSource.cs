using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.Roi
{
    /// <summary>
    /// All-time return on investment of one follower; null while not known.
    /// </summary>
    public interface IFollowerAllTimeRoiValueSource : IValueSourcePerDependency<decimal?>
    {
    }
}
