/*
 * Supplies the preset size items for the current symbol and marks each item disabled when the
 * margin service reports that margin is not enough for it. The items are built once per symbol and
 * cached, and a symbol update or value change clears the cache and invalidates. The
 * enabled-or-disabled check reruns when the margin service becomes ready, when calculated account
 * info updates or when used margin changes, and it invalidates only if some flag actually flipped.
 * Dispose cancels the private token and detaches every handler the constructor attached.
 */
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;

public sealed class PredefinedSizesSource : ValueSourcePerDependency<IEnumerable<SizeControlItem>>, IPredefinedSizesSource
{
    private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
    private readonly IDepositDeferExchangerFactory _depositDeferExchangerFactory;
    private readonly IMarginEnoughService _marginEnoughService;
    private readonly IPredefinedSizesFactory _predefinedSizesFactory;
    private readonly IPrivateCancellationToken _privateCancellationToken;
    private readonly ISymbolContext _symbolContext;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    /// <summary>
    /// Cache of the built items; null means they must be rebuilt from the current symbol, and Reset
    /// sets it back to null.
    /// </summary>
    private SizeControlItem[] _sizeControlItems;

    public PredefinedSizesSource(ISymbolContext symbolContext,
        IPredefinedSizesFactory predefinedSizesFactory,
        IMarginEnoughService marginEnoughService,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IDepositDeferExchangerFactory depositDeferExchangerFactory,
        IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
        ITradingAccountInfoRepository tradingAccountInfoRepository)
        : base(ThreadKind.HeavyCalculations)
    {
        _symbolContext = symbolContext;
        _predefinedSizesFactory = predefinedSizesFactory;

        _marginEnoughService = marginEnoughService;

        _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;

        _depositDeferExchangerFactory = depositDeferExchangerFactory;

        _privateCancellationToken = privateCancellationTokenFactory.Create();

        _symbolContext.Updated += Reset;
        _symbolContext.ValueChanged += Reset;

        _marginEnoughService.Ready += TryCalculateSizeControlItemsIsDisabledPropertyAsync;

        _accountCalculatedInfoProvider.Updated += TryCalculateSizeControlItemsIsDisabledPropertyAsync;
        _tradingAccountInfoRepository.TradingAccountInfo.UsedMarginChanged += TryCalculateSizeControlItemsIsDisabledPropertyAsync;
    }

    /// <summary>
    /// On a first build this also starts the disabled check without awaiting it. When that check
    /// later calls Invalidate, the next call here finds the cache and returns the same array
    /// without rebuilding or rechecking.
    /// </summary>
    protected override IEnumerable<SizeControlItem> CalculateValue()
    {
        if (_sizeControlItems != null)
        {
            return _sizeControlItems;
        }

        _sizeControlItems = _predefinedSizesFactory.Create(_symbolContext.Value).ToArray();
        TryCalculateSizeControlItemsIsDisabledPropertyAsync();

        return _sizeControlItems;
    }

    /// <summary>
    /// The cache is cleared before Invalidate so the recalculation it triggers rebuilds items for
    /// the new symbol instead of returning stale ones.
    /// </summary>
    private void Reset()
    {
        _sizeControlItems = null;
        Invalidate();
    }

    /// <summary>
    /// async void so it can serve directly as an event handler. It exits quietly before any items
    /// exist or while the margin service is not ready; the Ready subscription calls it again later.
    /// </summary>
    private async void TryCalculateSizeControlItemsIsDisabledPropertyAsync()
    {
        if (_sizeControlItems == null)
        {
            return;
        }

        if (!_marginEnoughService.IsReady)
        {
            return;
        }

        try
        {
            using IDeferExchanger deferExchanger = _depositDeferExchangerFactory.CreateExchangerToDepositAssetFrom(_symbolContext.Value.QuoteAsset);

            // Checks every item concurrently with one shared exchanger, which stays undisposed
            // until all checks finish because the await is inside the using scope. If three items
            // are checked and only the largest flips to disabled, one result is true and the
            // source invalidates once.
            var hasUpdatedItems = (await Task.WhenAll(_sizeControlItems
                .Select(i => CreateSizeControlUpdateTask(i, deferExchanger)).ToArray())).Any(hasUpdatedItem => hasUpdatedItem);
            
            if (hasUpdatedItems)
            {
                Invalidate();
            }
        }
        catch (OperationCanceledException)
        {
            // The token is cancelled on dispose,
            // so we just ignore OperationCanceledException here
        }
    }

    /// <summary>
    /// Always stores the new flag on the item, and returns true only when it differs from the
    /// previous one.
    /// </summary>
    private async Task<bool> CreateSizeControlUpdateTask(SizeControlItem controlItem, IDeferExchanger deferExchanger)
    {
        var isDisabled = !await _marginEnoughService.IsEnoughAsync(_symbolContext.Value, controlItem.Size, deferExchanger, _privateCancellationToken.PublicToken);
        var hasUpdatedItem = controlItem.IsDisabled != isDisabled;

        controlItem.SetIsDisabled(isDisabled);

        return hasUpdatedItem;
    }

    /// <summary>
    /// Cancelling first makes in-flight margin checks end with OperationCanceledException, which
    /// the check method swallows.
    /// </summary>
    public override void Dispose()
    {
        _privateCancellationToken.Cancel();

        _symbolContext.Updated -= Reset;
        _symbolContext.ValueChanged -= Reset;

        _marginEnoughService.Ready -= TryCalculateSizeControlItemsIsDisabledPropertyAsync;

        _accountCalculatedInfoProvider.Updated -= TryCalculateSizeControlItemsIsDisabledPropertyAsync;
        _tradingAccountInfoRepository.TradingAccountInfo.UsedMarginChanged -= TryCalculateSizeControlItemsIsDisabledPropertyAsync;

        base.Dispose();
    }
}
