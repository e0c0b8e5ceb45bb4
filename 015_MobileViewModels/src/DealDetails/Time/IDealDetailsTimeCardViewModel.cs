/*
 * Time card for a deal, with matching, opening, execution and closing times as text. Every time
 * except opening has its own visibility flag.
 */
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.DealDetails.Time;

public interface IDealDetailsTimeCardViewModel : IViewModel
{
    string MatchingTime { get; }
    string OpeningTime { get; }
    string ExecutionTime { get; }
    string ClosingTime { get; }
    bool IsClosingTimeVisible { get; }
    bool IsMatchingTimeVisible { get; }
    bool IsExecutionTimeVisible { get; }
}
