/*
 * Blotter item for an economic calendar event: a wrapped news info view model, currency and
 * country code, a title, and navigation commands for affected symbols and details.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Apps.TradeApp.News;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.EconomicCalendar;

public interface IEconomicCalendarItemViewModel : IBlotterItemViewModel
{
    INewsInfoViewModel NewsInfoViewModel { get; }

    string Currency { get; }

    string CountryCode { get; }

    INavigationCommand ShowAffectedSymbolsCommand { get; }

    INavigationCommand ShowDetailsCommand { get; }

    string Title { get; }
}
