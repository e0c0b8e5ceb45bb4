using Mobile.Domain.EconomicCalendar;

namespace Mobile.ViewModels.Services.Navigation
{
    public interface INewsNavigationService
    {
        /// <summary>
        /// Pushes the details screen of the economic event.
        /// </summary>
        void PushDetailsScreen(IEconomicEventInfo eventInfo);
    }
}
