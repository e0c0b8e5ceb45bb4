using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources
{
    /// <summary>
    /// Guaranteed stop-loss price for trading a target: the target's pivot, bounded by the
    /// guaranteed stop-loss price limit.
    /// </summary>
    public interface ITargetGuaranteedStopLossValueSource : IValueSourcePerDependency<decimal?>
    {
    }
}
