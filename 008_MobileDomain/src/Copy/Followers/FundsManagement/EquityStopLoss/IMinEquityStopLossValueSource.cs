using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss
{
    /// <summary>
    /// Lowest equity stop loss that may be set; null while not known.
    /// </summary>
    public interface IMinEquityStopLossValueSource : IValueSourcePerDependency<decimal?>
    {
    }
}
