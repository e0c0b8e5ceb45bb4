/*
 * Adds no members to IDisposable; holders can only dispose it.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Symbol;
namespace Mobile.ViewModels.Chart.ValueSources;

public interface ISpotPriceValueSource : IDisposable
{
}
