/*
 * Opens the news details screen for an economic calendar event. The event's id, UTC time and
 * currency are copied into the details parameters, and the screen is pushed onto the current
 * navigation.
 */
using Core.Container;
using Mobile.Domain.EconomicCalendar;
using Mobile.ViewModels.Apps.TradeApp.News.Details;

namespace Mobile.ViewModels.Services.Navigation
{
    [Export(typeof(INewsNavigationService))]
    public class NewsNavigationService : INewsNavigationService
    {
        private readonly INavigationService _navigationService;

        public NewsNavigationService(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public void PushDetailsScreen(IEconomicEventInfo eventInfo)
        {
            // eventInfo is dereferenced directly, so a null event throws here. Its currency
            // becomes the screen's Asset.
            var tradeAppParameters = new NewsDetailsViewModelParameters
            {
                NewsInfoId = eventInfo.Id,
                DateTime = eventInfo.UtcDateTime,
                Asset = eventInfo.Currency,
            };
            
            _navigationService.Push(typeof(NewsDetailsViewModel), tradeAppParameters);
        }
    }
}
