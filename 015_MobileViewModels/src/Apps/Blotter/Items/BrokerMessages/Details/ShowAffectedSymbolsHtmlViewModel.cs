/*
 * Extends the HTML viewer with a command that opens the affected symbol list for one currency. The
 * currency and item id come only from parameters of the affected-symbols parameter type.
 * InitializeAsync copies them after the base viewer has initialized, announces both properties and
 * re-evaluates the command. The command stays disabled while the currency is null or empty. Plain
 * HTML viewer parameters leave both properties null, and the screen then acts like the ordinary
 * viewer.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Browser.HtmlViewer;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols.AffectedSymbols;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages.Details
{
    /// <summary>
    /// The HTML text of a broker message that names affected symbols. Besides the text it offers the
    /// list of the symbols of the message's currency.
    /// </summary>
    [Export(typeof(ShowAffectedSymbolsHtmlViewModel))]
    public class ShowAffectedSymbolsHtmlViewModel : HtmlViewerViewModel
    {
        private readonly INavigationService _navigationService;

        public ShowAffectedSymbolsHtmlViewModel(
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IValidationAdapterFactory validationAdapterFactory,
            Func<IViewInteraction> viewInteractionFactory,
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory)
            : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory, viewInteractionFactory)
        {
            _navigationService = navigationService;
            // The can-execute check reads Currency on every evaluation, so it stays false until
            // InitializeAsync stores a non-empty currency.
            ShowAffectedSymbolsCommand = navigationCommandFactory.Create<AffectedSymbolListViewModelParameters>(ShowAffectedSymbols, () => !string.IsNullOrEmpty(Currency));
        }

        public string? Currency { get; private set; }

        public long? ItemId { get; private set; }

        public INavigationCommand ShowAffectedSymbolsCommand { get; }

        protected override async Task InitializeAsync(HtmlViewerViewModelParameters parameters, IPublicCancellationToken cancellationToken)
        {
            await base.InitializeAsync(parameters, cancellationToken);
            // A canceled load returns before the parameters are read, leaving Currency and ItemId
            // null and the command disabled.
            if (cancellationToken.IsCanceled) return;

            if (parameters is ShowAffectedSymbolsHtmlViewModelParameters affectedSymbolsParameters)
            {
                Currency = affectedSymbolsParameters.Currency;
                ItemId = affectedSymbolsParameters.ItemId;
                // The setters are private auto-properties that raise nothing themselves, so the
                // change notifications are sent here.
                RaisePropertyChanged(nameof(Currency));
                RaisePropertyChanged(nameof(ItemId));
                ShowAffectedSymbolsCommand.RaiseCanExecuteChanged();
            }
        }

        private void ShowAffectedSymbols()
        {
            // The currency is read when the user taps, and ItemId is not passed to the list.
            _navigationService.Push(typeof(AffectedSymbolListViewModel), new AffectedSymbolListViewModelParameters
            {
                Currency = Currency
            });
        }

        public override void Dispose()
        {
            ShowAffectedSymbolsCommand.Dispose();
            base.Dispose();
        }
    }
}
