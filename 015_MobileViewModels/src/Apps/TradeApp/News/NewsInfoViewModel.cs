using Core.Container;
using Mobile.Domain.EconomicCalendar;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.News;

/// <summary>
/// An economic calendar event shown as a news item; IsMain marks the symbol's most important upcoming event.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(INewsInfoViewModel))]
public sealed class NewsInfoViewModel : ViewModel, INewsInfoViewModel
{
    public NewsInfoViewModel(IEconomicEventInfo economicEventInfo, bool isMain)
    {
        EconomicEventInfo = economicEventInfo;
        IsMain = isMain;
    }

    public IEconomicEventInfo EconomicEventInfo { get; }

    public bool IsMain { get; }
}
