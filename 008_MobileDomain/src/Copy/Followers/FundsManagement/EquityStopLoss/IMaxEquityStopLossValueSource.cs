using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss
{
    /// <summary>
    /// Highest equity stop loss that may be set for a follower; null while not known.
    /// </summary>
    public interface IMaxEquityStopLossValueSource : IValueSourcePerDependency<decimal?>
    {
    }
}
