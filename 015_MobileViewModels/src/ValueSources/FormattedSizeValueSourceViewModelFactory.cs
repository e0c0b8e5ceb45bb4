/*
 * Singleton factory for FormattedSizeValueSource instances. It holds the four shared services,
 * injected once. Each Create call builds a fresh source for the given symbol and size and wraps it
 * with ToThreadSafeViewModel. Every created source adds three listeners in its constructor, and
 * they stay registered until that source's Dispose runs.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Localization;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.ValueSources;

[Export(InstanceKind.Singleton, typeof(IFormattedSizeValueSourceViewModelFactory))]
public class FormattedSizeValueSourceViewModelFactory(
    IAssetClassSettingsService assetClassSettingsService,
    ITradingAccountInfoRepository tradingAccountInfoRepository,
    ISizeFormatter sizeFormatter,
    ICurrentCultureService currentCultureService)
    : IFormattedSizeValueSourceViewModelFactory
{
    private readonly IAssetClassSettingsService _assetClassSettingsService = assetClassSettingsService;
    private readonly ICurrentCultureService _currentCultureService = currentCultureService;
    private readonly ISizeFormatter _sizeFormatter = sizeFormatter;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository = tradingAccountInfoRepository;

    /// <summary>
    /// The asset class settings are resolved inside the source constructor from symbol.AssetClass,
    /// not here.
    /// </summary>
    public IThreadSafeValueSourceViewModel<string> Create(ISymbol symbol, Size size)
    {
        return new FormattedSizeValueSource(
                symbol,
                size,
                _assetClassSettingsService,
                _tradingAccountInfoRepository,
                _sizeFormatter,
                _currentCultureService)
            .ToThreadSafeViewModel();
    }
}
