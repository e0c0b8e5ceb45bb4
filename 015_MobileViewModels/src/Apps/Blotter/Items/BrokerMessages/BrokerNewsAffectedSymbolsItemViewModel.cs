/*
 * Presents a broker news item about particular symbols. It adds two actions to the shared news
 * item behaviour: a command that opens the list of affected symbols, and an override that opens
 * the item's HTML detail page. Both actions read the same wrapped news item and push a new page
 * through the navigation service. Each passes the item's Symbol as that page's Currency parameter.
 * The constructor creates the extra command, and Dispose releases it before the base class.
 */
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events.BrokerMessages;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;
using Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages.Details;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Symbols.AffectedSymbols;
using System;

namespace Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages
{
    /// <summary>
    /// Registered as transient, so the container builds a fresh instance each time it resolves this
    /// interface instead of sharing one between items.
    /// </summary>
    [Core.Container.Export(Core.Container.InstanceKind.Transient, typeof(IBrokerNewsAffectedSymbolsItemViewModel))]
    public sealed class BrokerNewsAffectedSymbolsItemViewModel : BrokerNewsItemViewModelBase, IBrokerNewsAffectedSymbolsItemViewModel
    {
        private readonly IBlotterHtmlDescriptionProvider _brokerMessageHtmlDescriptionProvider;
        private readonly IBrokerMessageAffectedSymbolNewsItem _brokerMessageNewsItem;
        private readonly INavigationService _navigationService;

        public BrokerNewsAffectedSymbolsItemViewModel(
            IBrokerMessageAffectedSymbolNewsItem brokerMessageNewsItem,
            IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
            Func<string, IImageViewModel> imageViewModelFactory,
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory,
            IBlotterHtmlDescriptionProvider brokerMessageHtmlDescriptionProvider,
            IAnalyticService analyticService)
            : base(brokerMessageNewsItem, blotterTimeValueSourceFactory, imageViewModelFactory, analyticService, navigationCommandFactory)
        {
            _brokerMessageNewsItem = brokerMessageNewsItem;
            _navigationService = navigationService;
            _brokerMessageHtmlDescriptionProvider = brokerMessageHtmlDescriptionProvider;

            // This command is the only resource the class creates itself, which is why Dispose
            // releases it.
            ShowAffectedSymbolsCommand = navigationCommandFactory.Create(ShowAffectedSymbols);
        }

        public INavigationCommand ShowAffectedSymbolsCommand { get; }

        private void ShowAffectedSymbols()
        {
            // The tap is tracked before the push, using the item id and analytic type the base
            // class exposes. If the push throws, the event has already been recorded.
            AnalyticService.Track(new BrokerNewsAffectedSymbolsTapAnalyticEvent(ItemId, AnalyticItemType));
            var parameters = new AffectedSymbolListViewModelParameters
            {
                Currency = _brokerMessageNewsItem.Symbol
            };
            _navigationService.Push(typeof(AffectedSymbolListViewModel), parameters);
        }

        protected override void ShowDetails()
        {
            // The HTML body comes from the description provider on every call and is never cached.
            // Title, symbol and item id are copied straight from the news item into the page
            // parameters.
            var navParams = new ShowAffectedSymbolsHtmlViewModelParameters()
            {
                Title = _brokerMessageNewsItem.Title,
                Html = _brokerMessageHtmlDescriptionProvider.GetHtml(_brokerMessageNewsItem),
                Currency = _brokerMessageNewsItem.Symbol,
                ItemId = _brokerMessageNewsItem.DynamicAndNotUniqueId
            };
            _navigationService.Push(typeof(ShowAffectedSymbolsHtmlViewModel), navParams);
        }

        public override void Dispose()
        {
            // The command owned here is disposed first, then the base class releases what it
            // created.
            ShowAffectedSymbolsCommand.Dispose();
            base.Dispose();
        }
    }
}
