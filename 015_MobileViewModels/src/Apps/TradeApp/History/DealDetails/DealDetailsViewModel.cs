/*
 * Page lifecycle for one deal: InitializeAsync reads the id, sets the title and searches the
 * already loaded deals. A hit builds every card at once. A miss subscribes to the repository's
 * ItemsAdded, and the handler waits for a batch holding the id, then builds the cards on the main
 * thread. Show and Dispose both go through Unsubscribe, so the handler is detached at most once.
 * Each card is built directly or by an injected factory from the same deal and shared services.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Deals;
using Mobile.Domain.Trading.Deals;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Info;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Price;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.ResultsAndFee;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Symbol;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Time;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Volume;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.DealDetails.Info;
using Mobile.ViewModels.DealDetails.Price;
using Mobile.ViewModels.DealDetails.ResultsAndFee;
using Mobile.ViewModels.DealDetails.Symbol;
using Mobile.ViewModels.DealDetails.Time;
using Mobile.ViewModels.DealDetails.Volume;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails;

/// <summary>
/// Details screen of one closing deal of the trading account's history, found by id among the
/// loaded deals, shown as the deal-details cards (symbol, volume, price, info, time, results and
/// fees), as the copy deal's page shows them, under the deal's map card. When the deal is not loaded yet, the screen stays
/// loading until it arrives. Amounts are in the deposit currency.
/// </summary>
[Export(InstanceKind.Transient, typeof(DealDetailsViewModel))]
public sealed class DealDetailsViewModel : PageViewModel<DealDetailsViewModelParameters>
{
    private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
    private readonly Func<IClosingLightDeal, IDealDetailsClosingDealMapCardViewModel> _closingDealMapCardViewModelFactory;
    private readonly IDealSizeFormatService _dealSizeFormatService;
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IDealDetailsFieldsVisibilityProvider _fieldsVisibilityProvider;
    private readonly ILightDealRepository _lightDealRepository;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly IDealDetailsResultsFormatterFactory _resultsFormatterFactory;
    private readonly ITradeSideLocalizationService _tradeSideLocalizationService;
    private readonly IUserTimeOffsetService _userTimeOffsetService;
    /// <summary>
    /// Set once in InitializeAsync; OnDealsAdded matches new batches against it.
    /// </summary>
    private long _dealId;
    /// <summary>
    /// True only while OnDealsAdded is attached to ItemsAdded.
    /// </summary>
    private bool _isSubscribed;
    /// <summary>
    /// Filled in InitializeAsync; empty before that.
    /// </summary>
    private string _title = string.Empty;

    public DealDetailsViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                IValidationAdapterFactory validationAdapterFactory,
                                ILightDealRepository lightDealRepository,
                                IDepositAssetProvider depositAssetProvider,
                                IDealDetailsResultsFormatterFactory resultsFormatterFactory,
                                ITradeSideLocalizationService tradeSideLocalizationService,
                                IDealSizeFormatService dealSizeFormatService,
                                IDealDetailsFieldsVisibilityProvider fieldsVisibilityProvider,
                                IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
                                IUserTimeOffsetService userTimeOffsetService,
                                IMobileRelayCommandFactory mobileRelayCommandFactory,
                                Func<IClosingLightDeal, IDealDetailsClosingDealMapCardViewModel> closingDealMapCardViewModelFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _lightDealRepository = lightDealRepository;
        _depositAssetProvider = depositAssetProvider;
        _resultsFormatterFactory = resultsFormatterFactory;
        _tradeSideLocalizationService = tradeSideLocalizationService;
        _dealSizeFormatService = dealSizeFormatService;
        _fieldsVisibilityProvider = fieldsVisibilityProvider;
        _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
        _userTimeOffsetService = userTimeOffsetService;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _closingDealMapCardViewModelFactory = closingDealMapCardViewModelFactory;
    }

    public override string AnalyticScreenId => AnalyticScreen.DealDetails;

    public override string Title => _title;

    /// <summary>
    /// Starts true and is cleared only in Show.
    /// </summary>
    public bool IsLoading { get; private set; } = true;

    public IClosingLightDeal? Deal { get; private set; }

    public IDealDetailsClosingDealMapCardViewModel? ClosingDealMapCardViewModel { get; private set; }

    public IDealDetailsSymbolCardViewModel? SymbolCardViewModel { get; private set; }

    public IDealDetailsVolumeCardViewModel? VolumeCardViewModel { get; private set; }

    public IDealDetailsPriceCardViewModel? PriceCardViewModel { get; private set; }

    public IDealDetailsInfoCardViewModel? InfoCardViewModel { get; private set; }

    public IDealDetailsTimeCardViewModel? TimeCardViewModel { get; private set; }

    public IDealDetailsResultsAndFeeCardViewModel? ResultsAndFeeCardViewModel { get; private set; }

    protected override async Task InitializeAsync(DealDetailsViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);

        // Missing parameters give id 0, which is then searched for like any other id.
        _dealId = parameters?.DealId ?? 0;
        // Formatted once from a localized pattern and the id; it does not change when the deal
        // arrives.
        _title = string.Format(UniversalStrings.DID0, _dealId);

        // Only deals already in the repository are searched; nothing is requested from the server
        // here.
        var deal = _lightDealRepository.Items.FirstOrDefault(d => d.Id == _dealId);
        if (deal != null)
        {
            Show(deal);
            return;
        }

        // The handler is attached only on a miss, so a deal found at once never subscribes.
        _lightDealRepository.Items.ItemsAdded += OnDealsAdded;
        _isSubscribed = true;
        // Notifies with IsLoading still true, so the title shows while waiting.
        RaiseAllPropertiesChanged();
    }

    private void OnDealsAdded(IReadOnlyCollection<IClosingLightDeal> deals)
    {
        // Only the first match in a batch is used; batches without the id are ignored.
        var deal = deals.FirstOrDefault(d => d.Id == _dealId);
        if (deal == null)
            return;

        // Show is run through the main-thread dispatcher, not on the thread that raised
        // ItemsAdded.
        MainThreadDispatcher.RunAsyncOnMainThread(() => Show(deal));
    }

    private void Show(IClosingLightDeal deal)
    {
        // Detaching first means no later batch reaches OnDealsAdded once cards exist.
        Unsubscribe();

        Deal = deal;
        // The map card comes from the factory; the other cards are created directly from the same
        // deal and shared services.
        ClosingDealMapCardViewModel = _closingDealMapCardViewModelFactory(deal);
        SymbolCardViewModel = new DealDetailsSymbolCardViewModel(deal.Symbol?.Name, deal.Symbol?.Description, deal.TradeSide, _tradeSideLocalizationService, _brokerSpecificStringsProvider);
        VolumeCardViewModel = new DealDetailsVolumeCardViewModel(deal, _dealSizeFormatService, _fieldsVisibilityProvider, _brokerSpecificStringsProvider);
        PriceCardViewModel = new DealDetailsPriceCardViewModel(deal, _mobileRelayCommandFactory);
        InfoCardViewModel = new DealDetailsInfoCardViewModel(deal);
        TimeCardViewModel = new DealDetailsTimeCardViewModel(deal.PositionOpenTime, deal.CreateTime, deal.ExecutionTimeUtc, _userTimeOffsetService, _fieldsVisibilityProvider);
        ResultsAndFeeCardViewModel = new DealDetailsResultsAndFeeCardViewModel(deal, _depositAssetProvider.DepositAsset?.Info, _resultsFormatterFactory,
            _fieldsVisibilityProvider, _brokerSpecificStringsProvider);
        IsLoading = false;

        // The setters raise nothing, so one notification covers all of them.
        RaiseAllPropertiesChanged();
    }

    private void Unsubscribe()
    {
        // The guard lets Show and Dispose both call this without detaching twice.
        if (!_isSubscribed)
            return;

        _isSubscribed = false;
        _lightDealRepository.Items.ItemsAdded -= OnDealsAdded;
    }

    public override void Dispose()
    {
        Unsubscribe();
        // Only the price, info and map cards are disposed here; the map card only when it
        // implements IDisposable.
        PriceCardViewModel?.Dispose();
        InfoCardViewModel?.Dispose();
        (ClosingDealMapCardViewModel as IDisposable)?.Dispose();
        base.Dispose();
    }
}
