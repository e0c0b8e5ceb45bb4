/*
 * Binds the balance line: one view model per page, commands that switch to the next or previous
 * page, visibility in general and on the main menu, and the current state together with a tab
 * count and the selected tab index.
 */
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;

namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IBalanceLineViewModel : IViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    IBalancePageViewModel BalancePageViewModel { get; }
    IBalanceInUsdPageViewModel BalanceInUsdPageViewModel { get; }
    IFreeMarginPageViewModel FreeMarginPageViewModel { get; }
    ITradingSessionsPageViewModel TradingSessionsPageViewModel { get; }
    IBonusesPageViewModel BonusesPageViewModel { get; }
    IMobileCommand SwitchToNextPageCommand { get; }
    IMobileCommand SwitchToPreviousPageCommand { get; }
    bool IsVisible { get; }
    bool IsVisibleOnMainMenu { get; }
    BalanceLineState State { get; }
    int TabsCount { get; }
    int SelectedTabIndex { get; }
}
