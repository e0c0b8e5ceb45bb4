/*
 * Tab view model for a strategy provider's copy-deal history. The constructor creates a deals
 * loader and maps its items into deal view models priced in the provider's deposit currency. Those
 * view models are exposed through a UI-thread collection. A realized P&L source is built over the
 * same loader items. Three calculated fields (formatted P&L, its sign and a localized caption) are
 * refreshed from events: P&L invalidation, deposit-asset readiness and culture changes. Dispose
 * removes these subscriptions and disposes every object the constructor created, including the
 * loader.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.Trading.Positions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory;

[Export(InstanceKind.Transient, typeof(ICopyDealsHistoryTabViewModel))]
public sealed class CopyDealsHistoryTabViewModel : TabViewModel, ICopyDealsHistoryTabViewModel, ICurrentCultureChangedListener
{
    /// <summary>
    /// Created per instance by the injected delegate and owned here; it is disposed last among the
    /// owned objects in Dispose.
    /// </summary>
    private readonly ICopyDealsLoader _copyDealsLoader;
    private readonly ICurrentCultureService _currentCultureService;
    private readonly IDepositAssetProvider _depositAssetProvider;
    /// <summary>
    /// The caption depends on the deposit asset name and the current culture, so it is refreshed by
    /// two separate handlers.
    /// </summary>
    private readonly ICalculatedField<string> _realizedPLCaptionField;
    private readonly ICalculatedField<string> _realizedPlFormattedField;
    private readonly ICalculatedField<ProfitSign> _realizedPlSignField;
    private readonly IRealizedPnLValueSource _realizedPlValueSource;
    private readonly ICopyDealsHistoryTabViewModelToolbarItemsProvider _tabToolbarItemsProvider;

    public CopyDealsHistoryTabViewModel
    (
        IStrategyProviderDetails strategyProviderDetails,
        Func<ICopyDealsLoader> createLoader,
        Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
        ICopyDealViewModelFactory copyDealViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<IRepositoryItems<INetProfitItem>, IRealizedPnLValueSource> realizedPnLFactory,
        Func<ICopyDealsHistoryTabViewModelToolbarItemsProvider> historyTabViewModelToolbarItemsProvider,
        IMoneyFormatter moneyFormatter,
        ICurrentCultureService currentCultureService,
        IDepositAssetProvider depositAssetProvider
    )
    {
        _currentCultureService = currentCultureService;
        _depositAssetProvider = depositAssetProvider;
        using (SystemTrace.Measure(() => "CopyDealsHistoryTabViewModel ctor"))
        {
            // The loader must exist first because the loading status, the item collection and the
            // P&L source are all built on it.
            _copyDealsLoader = createLoader();
            LoadingStatusViewModel = loadingStatusViewModelFactory(_copyDealsLoader);
            // Built only from the provider's deposit currency and digits. The same instance is
            // shared by every deal view model and by the P&L formatter, so rows and total use one
            // precision.
            var providerCurrencyInfo = new AssetInfo
                (-1L, strategyProviderDetails.DepositCurrency, strategyProviderDetails.DepositCurrencyDigits);
            // Each loader item is turned into a deal view model by the factory, paired with the
            // provider currency info.
            var items = viewModelCollectionFactory.Create
            (
                _copyDealsLoader.Items,
                (copyDeal) => copyDealViewModelFactory.Create(copyDeal, providerCurrencyInfo)
            );
            Items = items.AsUIThreadCollection();

            // Reads the same items the list shows, so the P&L total follows what the loader has
            // loaded.
            _realizedPlValueSource = realizedPnLFactory(_copyDealsLoader.Items);

            // Precision comes from the provider's currency digits; for example, with 2 digits the
            // value is formatted with precision 2.
            _realizedPlFormattedField = CalculatedFields.CreateCalculatedField
            (
                this,
                nameof(RealizedPLFormatted),
                () => moneyFormatter.FormatWithPrecision(_realizedPlValueSource.Value, providerCurrencyInfo.Digits)
            );

            _realizedPlSignField = CalculatedFields.CreateCalculatedField
            (
                this,
                nameof(RealizedPLSign),
                () => _realizedPlValueSource.Value.ToProfitSign()
            );
            // Subscribed only after both P&L fields exist, because the handler refreshes both of
            // them.
            _realizedPlValueSource.Invalidated += UpdateRealizedPl;

            _tabToolbarItemsProvider = historyTabViewModelToolbarItemsProvider();

            // While the deposit asset provider is not ready, an empty string is inserted into the
            // caption format. The caption is rebuilt once readiness changes.
            _realizedPLCaptionField = CalculatedFields.CreateCalculatedField
            (
                this,
                nameof(RealizedPLCaption),
                () => MobileStrings.RealisedPnL_0.Format(_depositAssetProvider.IsReady ? _depositAssetProvider.DepositAsset.Name : string.Empty)
            );
            _depositAssetProvider.IsReadyChanged += DepositAssetProviderOnIsReadyChanged;
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this);
        }
    }

    public UIThreadCollection<ICopyDealViewModel> Items { get; }
    public string RealizedPLFormatted => _realizedPlFormattedField.Value;
    public ProfitSign RealizedPLSign => _realizedPlSignField.Value;
    public ILoadingStatusViewModel LoadingStatusViewModel { get; }
    public string RealizedPLCaption => _realizedPLCaptionField.Value;
    public override string Title => MobileStrings.History;
    public override string AnalyticScreenId => "StrategyProviderHistory";

    public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection =>
        _tabToolbarItemsProvider.TabToolbarItemViewModelCollection;

    /// <summary>
    /// Rebuilds only the caption, since it is the only field that reads localized text.
    /// </summary>
    public void OnCurrentCultureChanged()
    {
        _realizedPLCaptionField.Refresh();
    }

    private void DepositAssetProviderOnIsReadyChanged()
    {
        _realizedPLCaptionField.Refresh();
    }

    /// <summary>
    /// The formatted value and the sign read the same source, so they are refreshed together to
    /// stay consistent.
    /// </summary>
    private void UpdateRealizedPl()
    {
        _realizedPlFormattedField.Refresh();
        _realizedPlSignField.Refresh();
    }

    public override void Dispose()
    {
        // Unsubscribed before the source is disposed, so no refresh can run against a disposed
        // source.
        _realizedPlValueSource.Invalidated -= UpdateRealizedPl;
        LoadingStatusViewModel.Dispose();
        _realizedPlValueSource.Dispose();
        Items.Dispose();
        _tabToolbarItemsProvider.Dispose();
        // Disposed after the items and P&L source built over its collection.
        _copyDealsLoader.Dispose();
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
        _depositAssetProvider.IsReadyChanged -= DepositAssetProviderOnIsReadyChanged;

        base.Dispose();
    }
}
