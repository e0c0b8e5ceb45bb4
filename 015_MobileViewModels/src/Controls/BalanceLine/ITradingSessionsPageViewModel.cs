/*
 * Trading-sessions page with a prefix, the session names and a time string.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.BalanceLine;

public interface ITradingSessionsPageViewModel : IBalanceLinePageViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    string TradingSessionsPrefix { get; }
    string TradingSessions { get; }
    string Time { get; }
    /// <summary>
    /// iOS placement of the credit element; the balance page holds the Android one.
    /// </summary>
    ICreditPageElementViewModel CreditPageElementViewModelForIOS { get; }
}
