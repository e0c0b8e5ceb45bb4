/*
 * Container-exported factory for formatted size sources. It keeps the injected asset class
 * settings, trading account info, size formatter and current culture services. On each Create it
 * hands all of them, with the given symbol and size, to a new FormattedSizeValueSource.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Sizes;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;
using Mobile.ViewModels.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

[Export(InstanceKind.Default, typeof(IFormattedSizeValueSourceFactory))]
public class FormattedSizeValueSourceFactory : IFormattedSizeValueSourceFactory
{
    private readonly IAssetClassSettingsService _assetClassSettingsService;
    private readonly ICurrentCultureService _currentCultureService;
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public FormattedSizeValueSourceFactory(
        IAssetClassSettingsService assetClassSettingsService,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        ISizeFormatter sizeFormatter,
        ICurrentCultureService currentCultureService
    )
    {
        _assetClassSettingsService = assetClassSettingsService;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _sizeFormatter = sizeFormatter;
        _currentCultureService = currentCultureService;
    }

    /// <summary>
    /// The size is fixed for the lifetime of the returned source, so a different size needs a new
    /// source.
    /// </summary>
    public IValueSourcePerDependency<string> Create(ISymbol symbol, Size size)
    {
        return new FormattedSizeValueSource(
            symbol,
            size,
            _assetClassSettingsService,
            _tradingAccountInfoRepository,
            _sizeFormatter,
            _currentCultureService
        );
    }
}
