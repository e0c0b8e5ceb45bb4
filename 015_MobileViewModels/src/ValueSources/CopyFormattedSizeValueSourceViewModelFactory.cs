/*
 * Singleton factory that builds a CopyFormattedSizeValueSource for each symbol and size. It hands
 * each one the shared formatter and culture service, then wraps it with ToThreadSafeViewModel, so
 * callers get a thread-safe view model rather than the raw source.
 */
using Core.Container;
using Mobile.Domain.Copy;
using Mobile.Domain.Localization;
using Mobile.Domain.Sizes;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.ValueSources;

[Export(InstanceKind.Singleton, typeof(ICopyFormattedSizeValueSourceViewModelFactory))]
public class CopyFormattedSizeValueSourceViewModelFactory(ICopySizeFormatter copySizeFormatter, ICurrentCultureService currentCultureService)
    : ICopyFormattedSizeValueSourceViewModelFactory
{
    private readonly ICopySizeFormatter _copySizeFormatter = copySizeFormatter;
    private readonly ICurrentCultureService _currentCultureService = currentCultureService;

    /// <summary>
    /// Each call creates a new source with its own culture listener, and the factory keeps no
    /// reference to it.
    /// </summary>
    public IThreadSafeValueSourceViewModel<string> Create(ICIdSymbolInfo symbol, Size size)
        => new CopyFormattedSizeValueSource(symbol, size, _copySizeFormatter, _currentCultureService).ToThreadSafeViewModel();
}
