/*
 * Formats a size for a symbol through ISizeFormatter and keeps the string current by listening to
 * three sources. These are trading-mode changes in the settings for the symbol's asset class,
 * updates to the trading account info, and culture changes. Each one calls Invalidate, and
 * trading-mode events are filtered to the symbol's own asset class. The constructor subscribes to
 * all three, and Dispose removes all three before the base cleanup.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Equality;
using Mobile.Domain.Listeners;
using Mobile.Domain.Localization;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.ValueSources;

public class FormattedSizeValueSource
    : ValueSourcePerDependency<string>, ITradingModeChangedListener, IUpdatedEventListener, ICurrentCultureChangedListener
{
    private readonly IAssetClassSettings _assetClassSettings;
    private readonly ICurrentCultureService _currentCultureService;
    private readonly Size _size;
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ISymbol _symbol;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public FormattedSizeValueSource(
        ISymbol symbol,
        Size size,
        IAssetClassSettingsService assetClassSettingsService,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        ISizeFormatter sizeFormatter,
        ICurrentCultureService currentCultureService)
    {
        _symbol = symbol;
        _size = size;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _sizeFormatter = sizeFormatter;
        _currentCultureService = currentCultureService;
        // Settings are resolved once from the symbol's asset class, and the same instance is used
        // for subscribing and unsubscribing.
        _assetClassSettings = assetClassSettingsService.GetSettings(_symbol.AssetClass);

        _assetClassSettings.TradingModeChangedEvent.AddListener(this, true);
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(this, true);
        _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
    }

    public void OnCurrentCultureChanged() => Invalidate();

    public void OnTradingModeChanged(IAssetClass assetClass)
    {
        // Trading-mode events for any other asset class are ignored, so an unrelated change does
        // not reformat this size.
        if (assetClass == _symbol.AssetClass)
            Invalidate();
    }

    /// <summary>
    /// Any update of the trading account info invalidates the value, whatever field changed.
    /// </summary>
    public void OnUpdated() => Invalidate();

    protected override string CalculateValue() => _sizeFormatter.Format(_size, _symbol);

    public override void Dispose()
    {
        _assetClassSettings.TradingModeChangedEvent.RemoveListener(this);
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(this);
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

        base.Dispose();
    }
}
