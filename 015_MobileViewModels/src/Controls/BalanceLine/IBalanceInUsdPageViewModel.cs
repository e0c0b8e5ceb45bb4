/*
 * Balance-line page showing balance, equity, and gross and net profit as display strings, with
 * each profit paired with a ProfitSign so the view can style it.
 */
using System.ComponentModel;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IBalanceInUsdPageViewModel : IBalanceLinePageViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    string Balance { get; }
    string Equity { get; }
    string GrossProfit { get; }
    ProfitSign GrossProfitSign { get; }
    string NetProfit { get; }
    ProfitSign NetProfitSign { get; }
}
