/*
 * Creates a thread-safe string value view model that formats a size for a symbol.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.ValueSources;

public interface IFormattedSizeValueSourceViewModelFactory
{
    IThreadSafeValueSourceViewModel<string> Create(ISymbol symbol, Size size);
}
