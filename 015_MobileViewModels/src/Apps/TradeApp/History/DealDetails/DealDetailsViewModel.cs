using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Deals;
using Mobile.Domain.Trading.Deals;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.ResultsAndFee;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails;

/// <summary>
/// Details screen of one closing deal of the trading account's history, found by id among the
/// loaded deals. When the deal is not loaded yet, the screen stays loading until it arrives.
/// Amounts are in the deposit currency.
/// </summary>
[Export(InstanceKind.Transient, typeof(DealDetailsViewModel))]
public sealed class DealDetailsViewModel : PageViewModel<DealDetailsViewModelParameters>
{
    private const string NoValue = "–";
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly ILightDealRepository _lightDealRepository;
    private readonly IDealDetailsResultsFormatterFactory _resultsFormatterFactory;
    private readonly ITradeSideLocalizationService _tradeSideLocalizationService;
    private long _dealId;
    private bool _isSubscribed;
    private string _title = string.Empty;

    public DealDetailsViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                IValidationAdapterFactory validationAdapterFactory,
                                ILightDealRepository lightDealRepository,
                                IDepositAssetProvider depositAssetProvider,
                                IDealDetailsResultsFormatterFactory resultsFormatterFactory,
                                ITradeSideLocalizationService tradeSideLocalizationService)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _lightDealRepository = lightDealRepository;
        _depositAssetProvider = depositAssetProvider;
        _resultsFormatterFactory = resultsFormatterFactory;
        _tradeSideLocalizationService = tradeSideLocalizationService;
    }

    public override string AnalyticScreenId => AnalyticScreen.DealDetails;

    public override string Title => _title;

    public bool IsLoading { get; private set; } = true;

    public IClosingLightDeal? Deal { get; private set; }

    public string SymbolName { get; private set; } = NoValue;

    public string DirectionText { get; private set; } = NoValue;

    public decimal? EntryPrice => Deal?.EntryPrice;

    public decimal? ExecutionPrice => Deal?.ExecutionPrice;

    public string GrossProfit { get; private set; } = NoValue;

    public string Swap { get; private set; } = NoValue;

    public string Commission { get; private set; } = NoValue;

    public string NetProfit { get; private set; } = NoValue;

    protected override async Task InitializeAsync(DealDetailsViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);

        _dealId = parameters?.DealId ?? 0;
        _title = string.Format(UniversalStrings.DID0, _dealId);

        var deal = _lightDealRepository.Items.FirstOrDefault(d => d.Id == _dealId);
        if (deal != null)
        {
            Show(deal);
            return;
        }

        _lightDealRepository.Received += OnDealReceived;
        _isSubscribed = true;
        RaiseAllPropertiesChanged();
    }

    private void OnDealReceived(IClosingLightDeal deal)
    {
        if (deal.Id != _dealId)
            return;

        MainThreadDispatcher.RunAsyncOnMainThread(() => Show(deal));
    }

    private void Show(IClosingLightDeal deal)
    {
        Unsubscribe();
        var formatter = _resultsFormatterFactory.Create(_depositAssetProvider.DepositAsset?.Info, null, 0m);

        Deal = deal;
        SymbolName = deal.Symbol?.Name ?? NoValue;
        DirectionText = _tradeSideLocalizationService.ToLocalizedString(deal.TradeSide);
        GrossProfit = formatter.FormatWithPrecisionAndPrefixAsSign(deal.GrossProfit);
        Swap = deal.Swap == 0m ? NoValue : formatter.FormatWithPrecisionAndPrefixAsSign(deal.Swap);
        Commission = formatter.FormatWithPrecisionAndPrefixAsSign(deal.Commissions?.BrokerCommission ?? 0m);
        NetProfit = formatter.FormatWithPrecisionAndPrefixAsSign(deal.NetProfit);
        IsLoading = false;

        // The setters raise nothing, so one notification covers all of them.
        RaiseAllPropertiesChanged();
    }

    private void Unsubscribe()
    {
        if (!_isSubscribed)
            return;

        _isSubscribed = false;
        _lightDealRepository.Received -= OnDealReceived;
    }

    public override void Dispose()
    {
        Unsubscribe();
        base.Dispose();
    }
}
