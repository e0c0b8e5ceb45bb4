/*
 * Presents one price alert as a list row, exposing its price, a formatted price string and a
 * condition text as calculated fields, plus the symbol's live status and commands to cancel the
 * alert or open its symbol. The constructor computes the fields once, then looks up the symbol
 * model right away if the repository is ready, and again whenever the repository's Ready event
 * fires. A successful lookup reformats the price with the symbol's digit count and swaps in a live
 * status source. Alert updates and condition cache clears trigger refreshes, and Dispose detaches
 * those handlers and cancels any lookup still running.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Promises;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts
{
    /// <summary>
    /// Contract a price alert row binds to; PriceString and ConditionString are display text
    /// derived from PriceAlert and, for the price, from the resolved symbol.
    /// </summary>
    public interface IPriceAlertViewModel : IViewModel, IDisposable
    {
        IThreadSafeValueSourceViewModel<ISymbolStatus> SymbolStatus { get; }
        string SymbolName { get; }
        IPriceAlert PriceAlert { get; }
        decimal Price { get; }
        string PriceString { get; }
        string ConditionString { get; }
        Core.Binding.Core.IMobileCommand CancelPriceAlertCommand { get; }
        Core.Binding.Core.IMobileCommand SelectSymbolCommand { get; }
    }

    /// <summary>
    /// Registered as transient, so each alert gets its own instance, and whoever creates it must
    /// dispose it.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(IPriceAlertViewModel), typeof(PriceAlertViewModel))]
    public sealed class PriceAlertViewModel : Base.ViewModel, IPriceAlertViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PriceAlertViewModel));
        private readonly IAnalyticService _analyticService;
        /// <summary>
        /// Cancelled in Dispose; its public token is handed to the symbol lookup, so a lookup still
        /// running is cut off when the row goes away.
        /// </summary>
        private readonly IPrivateCancellationToken _cancellationToken;
        private readonly ICalculatedField<string> _conditionString;
        private readonly IConditionStringCalculator _conditionStringCalculator;
        private readonly ICalculatedField<decimal> _price;
        private readonly IPriceAlertService _priceAlertService;
        private readonly ICalculatedField<string> _priceString;
        private readonly ISymbolRepository _symbolRepository;
        private readonly ISymbolStatusValueSourceFactory _symbolStatusValueSourceFactory;
        private readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;
        private bool _disposed;
        /// <summary>
        /// Null until a symbol lookup succeeds, and set back to null when a lookup fails;
        /// PriceString formatting and SelectSymbol both depend on it.
        /// </summary>
        private ISymbol _symbolModel;
        /// <summary>
        /// Starts as a constant Unknown status and is replaced through the SymbolStatus setter
        /// after each lookup.
        /// </summary>
        private IThreadSafeValueSourceViewModel<ISymbolStatus> _symbolStatus;

        public PriceAlertViewModel(IPriceAlert priceAlert,
            IPriceAlertService priceAlertService,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            ISymbolRepository symbolRepository,
            IConditionStringCalculator conditionStringCalculator,
            IAnalyticService analyticService,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            ITabletFullScreenChartContext tabletFullScreenChartContext)
        {
            _priceAlertService = priceAlertService;
            _symbolStatusValueSourceFactory = symbolStatusValueSourceFactory;
            _symbolRepository = symbolRepository;
            _conditionStringCalculator = conditionStringCalculator;
            _analyticService = analyticService;
            _tabletFullScreenChartContext = tabletFullScreenChartContext;
            PriceAlert = priceAlert;
            SymbolName = PriceAlert.SymbolName;
            // Calculated fields keep their value until Refresh is called, so InitializeProperties
            // below computes all three before the view reads them.
            _price = CalculatedFields.CreateCalculatedField(this, nameof(Price), () => PriceAlert.Price);
            _conditionString = CalculatedFields.CreateCalculatedField(this, nameof(ConditionString), () =>
                conditionStringCalculator.GetConditionString(PriceAlert.QuoteType, PriceAlert.ConditionType));
            _priceString = CalculatedFields.CreateCalculatedField(this, nameof(PriceString), CalculatePriceString);
            _symbolStatus = CreateThreadSafeUnknownSymbolStatusViewModel();
            CancelPriceAlertCommand = new AsyncMobileRelayCommand(CancelPriceAlert);
            SelectSymbolCommand = new MobileRelayCommand(SelectSymbol);
            _cancellationToken = privateCancellationTokenFactory.Create();
            InitializeProperties();
            // If the repository is not ready yet, no lookup starts here and the Ready handler
            // subscribed below starts it later.
            if (_symbolRepository.IsReady)
            {
                StartToUpdateSymbolRelatedProperties();
            }
            PriceAlert.Updated += OnSubscriptionUpdated;
            _symbolRepository.Ready += OnSymbolRepositoryReady;
            // The condition text comes from the calculator's cache, so clearing that cache
            // re-evaluates the text.
            _conditionStringCalculator.CacheCleared += _conditionString.Refresh;
        }

        public IThreadSafeValueSourceViewModel<ISymbolStatus> SymbolStatus
        {
            get => _symbolStatus;
            // Disposes the status source being replaced before storing the new one, so a
            // swapped-out source is not left alive.
            private set
            {
                SymbolStatus.Dispose();
                _symbolStatus = value;
                RaisePropertyChanged(nameof(SymbolStatus));
            }
        }

        public string SymbolName { get; }

        public Core.Binding.Core.IMobileCommand CancelPriceAlertCommand { get; }

        public Core.Binding.Core.IMobileCommand SelectSymbolCommand { get; }
        public IPriceAlert PriceAlert { get; }
        public decimal Price => _price.Value;
        public string PriceString => _priceString.Value;
        public string ConditionString => _conditionString.Value;

        private static IThreadSafeValueSourceViewModel<EmptySymbolStatus> CreateThreadSafeUnknownSymbolStatusViewModel()
        {
            return new EmptySymbolStatus(SymbolState.Unknown).ToThreadSafeViewModelFromConstant();
        }

        /// <summary>
        /// Uses the symbol's digit count once known, else five decimals; for example a price of
        /// 1.234567 gives "1.23" with 2 digits and "1.23457" before the symbol is resolved.
        /// </summary>
        private string CalculatePriceString()
        {
            if (_symbolModel != null)
            {
                var digits = _symbolModel.DigitsInfo.Digits;
                return Price.ToString("F" + digits);
            }
            return Price.ToString("F5");
        }

        private void OnSymbolRepositoryReady()
        {
            StartToUpdateSymbolRelatedProperties();
        }
        
        /// <summary>
        /// Runs without being awaited, so the constructor and the Ready handler can start the
        /// lookup; the token is the one Dispose cancels.
        /// </summary>
        private async void StartToUpdateSymbolRelatedProperties()
        {
            await UpdateSymbolRelatedPropertiesAsync(_cancellationToken.PublicToken).HandleCancellation();
        }

        private async Task UpdateSymbolRelatedPropertiesAsync(IPublicCancellationToken cancellationToken)
        {
            var getSymbolModelResult =  await _symbolRepository.GetSymbolModelByName(SymbolName, cancellationToken);
            _symbolModel = getSymbolModelResult.Succeed ? getSymbolModelResult.SymbolModel : null;
            // Only a successful lookup reformats the price; after a failure the existing price
            // text stays as it was.
            if (getSymbolModelResult.Succeed)
            {
                _priceString.Refresh();
            }
            // A failed lookup falls back to a fresh constant Unknown status; either way the setter
            // disposes the previous source.
            SymbolStatus = getSymbolModelResult.Succeed 
                ? _symbolStatusValueSourceFactory.CreateValueSource(getSymbolModelResult.SymbolModel).ToThreadSafeViewModel()
                : CreateThreadSafeUnknownSymbolStatusViewModel();
        }

        /// <summary>
        /// Price must be refreshed before PriceString, because CalculatePriceString reads the
        /// cached Price value and would otherwise format the old price.
        /// </summary>
        private void InitializeProperties()
        {
            _price.Refresh();
            _priceString.Refresh();
            _conditionString.Refresh();
        }

        private void OnSubscriptionUpdated()
        {
            InitializeProperties();
        }

        /// <summary>
        /// PublicCancellationToken.None keeps the removal independent of this row's token, so
        /// disposing the row does not cancel it; the analytic event is tracked only after the
        /// awaited removal returns, and is skipped if it throws.
        /// </summary>
        private async Task CancelPriceAlert()
        {
            await _priceAlertService.RemovePriceAlertAsync(PriceAlert, PublicCancellationToken.None);
            _analyticService.Track(new PriceAlertClosedAnalyticEvent("single"));
        }

        /// <summary>
        /// Does nothing until the symbol model has been resolved.
        /// </summary>
        private void SelectSymbol()
        {
            if (_symbolModel != null)
            {
                _tabletFullScreenChartContext.ChangeSymbol(_symbolModel);
            }
        }

        /// <summary>
        /// The _disposed flag makes a second call only log an error and return. Handlers are
        /// detached before the token is cancelled and members are disposed, so late events cannot
        /// refresh fields that are being torn down.
        /// </summary>
        public override void Dispose()
        {
            if (_disposed)
            {
                _logger.DevError($"CTXM-9487 Double dispose is prohibited for {GetType().Name}");
                return;
            }
            _disposed = true;
            PriceAlert.Updated -= OnSubscriptionUpdated;
            _symbolRepository.Ready -= OnSymbolRepositoryReady;
            _conditionStringCalculator.CacheCleared -= _conditionString.Refresh;
            _cancellationToken.Cancel();
            SymbolStatus.Dispose();
            CancelPriceAlertCommand.Dispose();
            SelectSymbolCommand.Dispose();
            base.Dispose();
        }
    }
}
