/*
 * Creates a thread-safe string value view model that formats a size for an ICIdSymbolInfo symbol.
 */
using Mobile.Domain.Copy;
using Mobile.Domain.Sizes;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.ValueSources;

public interface ICopyFormattedSizeValueSourceViewModelFactory
{
    IThreadSafeValueSourceViewModel<string> Create(ICIdSymbolInfo symbol, Size size);
}
