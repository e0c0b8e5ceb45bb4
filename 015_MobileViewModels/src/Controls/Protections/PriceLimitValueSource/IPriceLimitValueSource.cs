using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

/// <summary>
/// The price a protection (stop loss or take profit) must stay beyond: the base price moved by the
/// symbol's minimum distance. The owner disposes it.
/// </summary>
public interface IPriceLimitValueSource : IValueSourcePerDependency<decimal>
{
}
