/*
 * Credit value and its visibility flag, a page element embedded in the balance and
 * trading-sessions pages.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.BalanceLine;

public interface ICreditPageElementViewModel : IBalanceLinePageViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    string Credit { get; }
    bool IsCreditVisible { get; }
}
