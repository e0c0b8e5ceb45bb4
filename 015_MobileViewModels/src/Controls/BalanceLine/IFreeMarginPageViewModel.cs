/*
 * Margin page of the balance line: free margin, margin used, margin level and stop-out level, all
 * as strings.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.BalanceLine;

public interface IFreeMarginPageViewModel : IBalanceLinePageViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    string FreeMargin { get; }
    string MarginUsed { get; }
    string MarginLevel { get; }
    string MarginStopoutLevel { get; }
}
