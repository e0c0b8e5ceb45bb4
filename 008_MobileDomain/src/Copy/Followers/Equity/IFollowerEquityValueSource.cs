using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.Equity
{
    /// <summary>
    /// Equity of one follower in its deposit currency; null while not known.
    /// </summary>
    public interface IFollowerEquityValueSource : IValueSourcePerDependency<decimal?>
    {
    }
}
