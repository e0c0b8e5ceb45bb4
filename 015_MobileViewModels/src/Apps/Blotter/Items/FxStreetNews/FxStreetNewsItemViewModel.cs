/*
 * Completes the shared news card by choosing where its details go. A tap pushes the generic HTML
 * viewer with the item's title and HTML produced by the description provider. The class is
 * exported as transient, so every resolve creates a new instance for its own item.
 */
using System;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events.FxStreetNews;
using Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Browser.HtmlViewer;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews
{
    /// <summary>
    /// A news article of the feed (and a broker's plain message); its details are the item's HTML page.
    /// </summary>
    [Core.Container.Export(Core.Container.InstanceKind.Transient, typeof(IFxStreetNewsItemViewModel))]
    public sealed class FxStreetNewsItemViewModel : BrokerNewsItemViewModelBase
    {
        /// <summary>
        /// Kept because the base class takes only the title, summary and image URL, while the HTML
        /// provider needs the whole item.
        /// </summary>
        private readonly IFxStreetNewsItem _newsItem;
        private readonly INavigationService _navigationService;
        private readonly IBlotterHtmlDescriptionProvider _htmlDescriptionProvider;

        public FxStreetNewsItemViewModel(
            IFxStreetNewsItem newsItem,
            IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
            Func<string, IImageViewModel> imageViewModelFactory,
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory,
            IBlotterHtmlDescriptionProvider htmlDescriptionProvider,
            IAnalyticService analyticService)
            : base(newsItem, blotterTimeValueSourceFactory, imageViewModelFactory, analyticService, navigationCommandFactory)
        {
            _newsItem = newsItem;
            _navigationService = navigationService;
            _htmlDescriptionProvider = htmlDescriptionProvider;
        }

        protected override void ShowDetails()
        {
            // The HTML is built when the user taps, not in the constructor, so the provider is
            // asked only for cards that are actually opened.
            _navigationService.Push(typeof(HtmlViewerViewModel),
                new HtmlViewerViewModelParameters { Title = _newsItem.Title, Html = _htmlDescriptionProvider.GetHtml(_newsItem) });
        }
    }
}
