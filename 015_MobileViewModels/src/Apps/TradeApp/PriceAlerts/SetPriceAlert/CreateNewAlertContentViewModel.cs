/*
 * Backs the form that creates one price alert. The price, condition and bid/ask side are not
 * stored here. They are read and written through the shared price alert price context, whose
 * change events are relayed as property changes. The popup flag lives in the memento and the
 * comment in a thread-safe field. The constructor seeds the price from the current quote and
 * registers a chart prototype, and CreateAlert validates, sends the alert through the price alert
 * service and then navigates. Dispose must run to cancel a pending request, drop every event
 * subscription and take the prototype off the chart.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Chart.Tablet;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    /// <summary>
    /// The form of a new price alert: symbol, bid or ask, condition, price, comment and whether a
    /// popup shows when it triggers. Price, condition and side live in the price alert price
    /// context, so the prototype drawn on the chart follows the form. Creating the alert sends it
    /// to the server and closes the screen, or opens the price alerts tab when asked to.
    /// </summary>
    public class CreateNewAlertContentViewModel : ViewModelWithValidation, ICreateNewAlertContentViewModel
    {
        /// <summary>
        /// The longest comment the form accepts; the view limits the input to it.
        /// </summary>
        private const int MaxCommentLength = 100;

        /// <summary>
        /// When true, a created alert leads to the trade app on its price alerts tab instead of
        /// just closing this screen.
        /// </summary>
        private readonly bool _showPriceAlertsTabWhenAlertCreated;
        private readonly ICloseScreenService _closeScreenService;
        private readonly CreateNewAlertViewNavigationSource _navigationSource;
        private readonly ICreateNewAlertContentViewModelValidator _validator;
        private readonly IPriceAlertService _priceAlertService;
        private readonly CreateNewPriceAlertMemento _memento;
        private readonly ISymbolContext _symbolContext;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly IAnalyticService _analyticService;
        /// <summary>
        /// Cancelled in Dispose. CreateAlert checks it after its await, so a form that is gone
        /// neither shows dialogs nor navigates.
        /// </summary>
        private readonly IPrivateCancellationToken _privateCancellationToken;
        private readonly IPriceAlertPriceContext _priceAlertPriceContext;
        private readonly ITabletFullScreenChartContext _tabletFullScreenChartContext;
        private readonly IHighlightedChartPriceScrollableItemsRepository _highlightedChartPriceScrollableItemsRepository;
        private readonly IPriceAlertPrototype _priceAlertPrototype;
        private readonly ICurrentAccountIsSharedWithMeValueSource _currentAccountIsSharedWithMeValueSource;
        /// <summary>
        /// Starts as an empty string. Set raises the Comment change itself, so the setter needs no
        /// separate notification.
        /// </summary>
        private readonly IThreadSafeField<string> _commentField;
        /// <summary>
        /// True only when the value source reports exactly true, so a null value counts as not
        /// shared. It is recomputed on the source's Invalidated event.
        /// </summary>
        private readonly ICalculatedField<bool> _accountIsSharedWithMeField;
        /// <summary>
        /// Set for the span of one create request. It blocks a second run and makes the create
        /// command unavailable.
        /// </summary>
        private bool _isCreating;

        public CreateNewAlertContentViewModel(
            bool showPriceAlertsTabWhenAlertCreated,
            ICloseScreenService closeScreenService,
            CreateNewAlertViewNavigationSource navigationSource,
            Func<ISymbolContext, ISymbolSelectorViewModelWithQuotes> symbolSelectorViewModelWithQuotesFactory,
            ICreateNewAlertContentViewModelValidator validator,
            IPriceAlertService priceAlertService,
            CreateNewPriceAlertMemento memento,
            ISymbolContext symbolContext,
            INavigationCommandFactory navigationCommandFactory,
            IDialogService dialogService,
            INavigationService navigationService,
            IAnalyticService analyticService,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IPriceAlertPriceContext priceAlertPriceContext,
            ITabletFullScreenChartContext tabletFullScreenChartContext,
            IHighlightedChartPriceScrollableItemsRepository highlightedChartPriceScrollableItemsRepository,
            Func<IPriceAlertPriceContext, ISymbolContext, IPriceAlertPrototype> priceAlertPrototypeFactory,
            Func<ICurrentAccountIsSharedWithMeValueSource> currentAccountIsSharedWithMeValueSourceFactory,
            IValidationAdapterFactory validationAdapterFactory)
            : base(validator, validationAdapterFactory)
        {
            _showPriceAlertsTabWhenAlertCreated = showPriceAlertsTabWhenAlertCreated;
            _closeScreenService = closeScreenService;
            _navigationSource = navigationSource;
            _validator = validator;
            _priceAlertService = priceAlertService;
            _memento = memento;
            _symbolContext = symbolContext;
            _dialogService = dialogService;
            _navigationService = navigationService;
            _analyticService = analyticService;
            _priceAlertPriceContext = priceAlertPriceContext;
            _tabletFullScreenChartContext = tabletFullScreenChartContext;
            _highlightedChartPriceScrollableItemsRepository = highlightedChartPriceScrollableItemsRepository;
            // Created once per form, so Dispose cancels only this form's request.
            _privateCancellationToken = privateCancellationTokenFactory.Create();

            SymbolSelectorViewModel = symbolSelectorViewModelWithQuotesFactory(symbolContext);

            _commentField = ThreadSafeFields.CreateMutable(this, string.Empty);

            _currentAccountIsSharedWithMeValueSource = currentAccountIsSharedWithMeValueSourceFactory();
            _accountIsSharedWithMeField = CalculatedFields.CreateCalculatedField(this, nameof(AccountIsSharedWithMe),
                () => _currentAccountIsSharedWithMeValueSource.Value == true);
            // Without this handler the flag and the command's availability would stay at the value
            // read at construction.
            _currentAccountIsSharedWithMeValueSource.Invalidated += OnAccountIsSharedWithMeInvalidated;

            // A new form starts on the bid at the current bid price; the screen may preset other
            // values afterwards.
            SetDefaultPrice();

            // The prototype stands for the alert being created on the chart and is highlighted
            // there until the form goes away.
            _priceAlertPrototype = priceAlertPrototypeFactory(priceAlertPriceContext, symbolContext);
            // Dispose removes this same instance, so the reference must be kept in the field.
            _highlightedChartPriceScrollableItemsRepository.Add(_priceAlertPrototype);

            // The command is available only while no request is running and the account is not
            // shared with the user. Both inputs call RaiseCanExecuteChanged when they change.
            CreateAlertCommand = navigationCommandFactory.Create(CreateAlert, () => !_isCreating && !AccountIsSharedWithMe);

            // These relay changes made through the contexts by other code to the bound properties.
            // Dispose removes each one.
            _symbolContext.ValueChanged += OnSymbolChanged;
            _priceAlertPriceContext.PriceChanged += OnPriceChanged;
            _priceAlertPriceContext.ConditionTypeChanged += OnConditionTypeChanged;
            _priceAlertPriceContext.QuoteTypeChanged += OnQuoteTypeChanged;
        }

        public ISymbolSelectorViewModelWithQuotes SymbolSelectorViewModel { get; }

        /// <summary>
        /// Maps the context's QuoteType onto the two-value SpotPriceType: Bid maps to Bid, and
        /// every other quote type reads as Ask.
        /// </summary>
        public SpotPriceType SpotPriceType
        {
            get => _priceAlertPriceContext.QuoteType == QuoteType.Bid ? SpotPriceType.Bid : SpotPriceType.Ask;
            set => _priceAlertPriceContext.QuoteType = value == SpotPriceType.Bid ? QuoteType.Bid : QuoteType.Ask;
        }

        /// <summary>
        /// Both fall back to zero while the context has no symbol.
        /// </summary>
        public decimal PipSize => Symbol?.DigitsInfo.PipSize ?? 0m;

        public int Digits => Symbol?.DigitsInfo.Digits ?? 0;

        public ConditionType ConditionType
        {
            get => _priceAlertPriceContext.ConditionType;
            set => _priceAlertPriceContext.ConditionType = value;
        }

        public decimal SpotPrice
        {
            get => _priceAlertPriceContext.Price;
            set => _priceAlertPriceContext.Price = value;
        }

        /// <summary>
        /// Kept in the memento, so the next new alert starts with the last choice.
        /// </summary>
        public bool ShowPopup
        {
            get => _memento.ShowPopup;
            set
            {
                // Skips writing the memento and notifying when the value is unchanged.
                if (_memento.ShowPopup == value)
                    return;

                _memento.ShowPopup = value;
                RaisePropertyChanged(nameof(ShowPopup));
            }
        }

        public string Comment
        {
            get => _commentField.Get();
            set => _commentField.Set(value, nameof(Comment));
        }

        public int CommentMaxLength => MaxCommentLength;

        public INavigationCommand CreateAlertCommand { get; }

        public bool AccountIsSharedWithMe => _accountIsSharedWithMeField.Value;

        private ISymbol Symbol => _symbolContext.Value;

        /// <summary>
        /// Snapshot of the form for a deep link. The symbol name is null when no symbol is chosen.
        /// </summary>
        public IPriceAlertForDeepLink GetPriceAlertForDeepLink()
        {
            return new PriceAlertForDeepLink(Symbol?.Name, SpotPriceType, ConditionType, SpotPrice, Comment);
        }

        /// <summary>
        /// The price of the chosen side, or of the bid when that side has no quote yet.
        /// </summary>
        private void SetDefaultPrice()
        {
            // Example: the side is Ask, the symbol has no ask yet and its bid is 1.2345. The price
            // becomes 1.2345 while the side stays Ask. With no symbol, or no quote at all, the
            // price keeps its current value.
            var quote = _priceAlertPriceContext.QuoteType == QuoteType.Ask ? Symbol?.Ask : Symbol?.Bid;
            quote ??= Symbol?.Bid;
            if (quote.HasValue)
                SpotPrice = quote.Value.Value;
        }

        private async Task CreateAlert()
        {
            // A second tap while the request runs is ignored.
            if (_isCreating)
                return;

            // Errors are recomputed here, so a form that was never edited is still validated
            // before sending.
            RefreshErrors();
            // A missing symbol also ends the call silently, since the request needs its name.
            if (HasErrors || Symbol == null)
                return;

            // Raising the change right away disables the button for the duration of the request.
            _isCreating = true;
            CreateAlertCommand.RaiseCanExecuteChanged();
            try
            {
                // The name is read once and reused for the analytic event. Both therefore refer to
                // the same symbol even if the context changes during the await.
                var symbolName = Symbol.Name;
                // A null comment is sent as an empty string. The quote type goes straight from the
                // context rather than through SpotPriceType.
                var priceAlertId = await _priceAlertService.AddPriceAlertAsync(
                    symbolName,
                    _priceAlertPriceContext.QuoteType,
                    ConditionType,
                    SpotPrice,
                    Comment ?? string.Empty,
                    ShowPopup,
                    _privateCancellationToken.PublicToken);

                // The form was disposed during the request, so nothing here may touch the screen
                // any more.
                if (_privateCancellationToken.IsCanceled)
                    return;

                // A null id means the alert was not created. The user gets an error box, and the
                // form stays open for another try.
                if (priceAlertId == null)
                {
                    await _dialogService.ShowMessageBoxAsync(MobileStrings.Error, MobileStrings.PriceAlertCouldNotBeCreated, MobileStrings.OK);
                    return;
                }

                _analyticService.Track(new PriceAlertCreatedAnalyticEvent(_navigationSource.ToString(), symbolName));

                // Resetting the back stack to the trade app on its price alerts tab takes the
                // place of closing this screen.
                if (_showPriceAlertsTabWhenAlertCreated)
                {
                    _navigationService.SetBackStack(typeof(TradeAppViewModel),
                        new TradeAppViewModelParameters { DesiredTabKind = TradeTabs.TradeTabs.PriceAlerts });
                    return;
                }

                _closeScreenService.Close();
            }
            catch (OperationCanceledException)
            {
                // The form went away while the request was running.
            }
            finally
            {
                // Re-enables the command on every path. The notification is skipped once the form
                // is disposed, because Dispose has already disposed the command.
                _isCreating = false;
                if (!_privateCancellationToken.IsCanceled)
                    CreateAlertCommand.RaiseCanExecuteChanged();
            }
        }

        private void OnSymbolChanged()
        {
            // Another symbol has other digits and prices, so the price starts again from its quote,
            // shown at the new symbol's digits.
            RaisePropertyChanged(nameof(PipSize));
            RaisePropertyChanged(nameof(Digits));
            SetDefaultPrice();
            // The full-screen chart is switched only to a real symbol; a null symbol leaves it as
            // it is.
            if (Symbol != null)
                _tabletFullScreenChartContext.ChangeSymbol(Symbol);
        }

        private void OnPriceChanged() => RaisePropertyChanged(nameof(SpotPrice));

        private void OnConditionTypeChanged() => RaisePropertyChanged(nameof(ConditionType));

        private void OnQuoteTypeChanged() => RaisePropertyChanged(nameof(SpotPriceType));

        private void OnAccountIsSharedWithMeInvalidated()
        {
            // Refresh recomputes AccountIsSharedWithMe before the command re-reads it in its
            // can-execute check.
            _accountIsSharedWithMeField.Refresh();
            CreateAlertCommand.RaiseCanExecuteChanged();
        }

        public override void Dispose()
        {
            // Cancelling first makes a pending CreateAlert stop at its cancellation checks instead
            // of acting on a disposed form.
            _privateCancellationToken.Cancel();
            _symbolContext.ValueChanged -= OnSymbolChanged;
            _priceAlertPriceContext.PriceChanged -= OnPriceChanged;
            _priceAlertPriceContext.ConditionTypeChanged -= OnConditionTypeChanged;
            _priceAlertPriceContext.QuoteTypeChanged -= OnQuoteTypeChanged;
            _currentAccountIsSharedWithMeValueSource.Invalidated -= OnAccountIsSharedWithMeInvalidated;
            // Takes the prototype off the chart. Without this it would stay highlighted after the
            // form closes.
            _highlightedChartPriceScrollableItemsRepository.Remove(_priceAlertPrototype);

            CreateAlertCommand.Dispose();
            SymbolSelectorViewModel.Dispose();
            _accountIsSharedWithMeField.Dispose();
            _commentField.Dispose();
            // Disposed after the calculated field that reads it and after its handler is removed.
            _currentAccountIsSharedWithMeValueSource.Dispose();
            _privateCancellationToken.Dispose();
            base.Dispose();
        }
    }
}
