using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.FundsManagement.RemoveFunds
{
    /// <summary>
    /// Amount a follower may withdraw from its copying; null while not known.
    /// </summary>
    public interface IAvailableToRemoveValueSource : IValueSourcePerDependency<decimal?>
    {
    }
}
