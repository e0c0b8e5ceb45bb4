using System.Collections.Generic;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.News.Timeline;

/// <summary>
/// The economic calendar of one symbol over a chosen period, events mixed with their group
/// headers.
/// </summary>
public interface INewsTimelineViewModel : IPageViewModel
{
    IReadOnlyList<IEconomicCalendarItemInfo> Items { get; }

    /// <summary>
    /// Setting another period loads the calendar again.
    /// </summary>
    DateTimeFilter Filter { get; set; }

    bool IsLoading { get; }

    bool IsLoadingFailed { get; }

    void ShowDetails(IEconomicEventInfo eventInfo);
}
