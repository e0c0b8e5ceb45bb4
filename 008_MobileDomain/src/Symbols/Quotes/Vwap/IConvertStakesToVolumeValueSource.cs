using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.Vwap;

/// <summary>
/// Volume that a stake on the symbol corresponds to at the current quotes; null while it cannot be
/// computed.
/// </summary>
public interface IConvertStakesToVolumeValueSource : IValueSourcePerDependency<decimal?>
{
}
