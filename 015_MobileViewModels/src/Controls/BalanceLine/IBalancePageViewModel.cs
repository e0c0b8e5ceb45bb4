/*
 * Main balance page showing balance, equity, and signed gross and net profit strings.
 */
using System.ComponentModel;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IBalancePageViewModel : IBalanceLinePageViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    string Balance { get; }
    string Equity { get; }
    string GrossProfit { get; }
    ProfitSign GrossProfitSign { get; }
    string NetProfit { get; }
    ProfitSign NetProfitSign { get; }
    /// <summary>
    /// The credit element is placed here for Android; ITradingSessionsPageViewModel carries the iOS
    /// counterpart.
    /// </summary>
    ICreditPageElementViewModel CreditPageElementViewModelForAndroid { get; }
}
