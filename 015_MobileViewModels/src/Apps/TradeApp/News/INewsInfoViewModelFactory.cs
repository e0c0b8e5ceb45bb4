using Mobile.Domain.EconomicCalendar;

namespace Mobile.ViewModels.Apps.TradeApp.News;

public interface INewsInfoViewModelFactory
{
	/// <summary>
	/// isMain marks the symbol's most important upcoming event.
	/// </summary>
	INewsInfoViewModel Create(IEconomicEventInfo economicEventInfo, bool isMain);
}
