using Mobile.Domain.EconomicCalendar;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.News.Details;

/// <summary>
/// Details of one economic calendar event.
/// </summary>
public interface INewsDetailsViewModel : IPageViewModel
{
    /// <summary>
    /// Null until the event is loaded, and when it could not be found.
    /// </summary>
    IEconomicEventInfo EventInfo { get; }

    bool IsLoading { get; }

    bool IsLoadingFailed { get; }
}
