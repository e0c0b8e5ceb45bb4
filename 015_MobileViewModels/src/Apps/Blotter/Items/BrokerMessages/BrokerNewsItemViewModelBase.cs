/*
 * Builds the shared part of a news card from one news item. Title, summary and image are taken
 * once in the constructor and never change. The details command wraps the abstract ShowDetails, so
 * each subclass decides which screen opens. Dispose releases the command and the image view model
 * before the base item.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events.FxStreetNews;
using Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages
{
    /// <summary>
    /// A news entry of the feed (a broker's message or a news article): title, summary and image of
    /// the item, and a command that opens the details screen chosen by the subclass.
    /// </summary>
    public abstract class BrokerNewsItemViewModelBase : BlotterItemViewModelBase, IFxStreetNewsItemViewModel
    {
        /// <summary>
        /// Kept as a navigation command so it can be disposed; the public property hands it out
        /// only as a plain mobile command.
        /// </summary>
        private readonly INavigationCommand _showDetailsCommand;

        protected BrokerNewsItemViewModelBase(
            IFxStreetNewsItem brokerMessageNewsItem,
            IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
            Func<string, IImageViewModel> imageViewModelFactory,
            IAnalyticService analyticService,
            INavigationCommandFactory navigationCommandFactory)
            : base(brokerMessageNewsItem, blotterTimeValueSourceFactory, analyticService)
        {
            Title = brokerMessageNewsItem.Title;
            Summary = brokerMessageNewsItem.Summary;
            ImageViewModel = imageViewModelFactory(brokerMessageNewsItem.ImageUrl);
            // ShowDetails is passed as a delegate and is not called here, so it does not run
            // during construction.
            _showDetailsCommand = navigationCommandFactory.Create(ShowDetails);
        }

        public string Title { get; }

        public string Summary { get; }

        public IImageViewModel ImageViewModel { get; }

        public IMobileCommand ShowDetailsCommand => _showDetailsCommand;

        protected abstract void ShowDetails();

        public override void Dispose()
        {
            // Owned objects are released first and the base item last.
            _showDetailsCommand.Dispose();
            ImageViewModel.Dispose();
            base.Dispose();
        }
    }
}
