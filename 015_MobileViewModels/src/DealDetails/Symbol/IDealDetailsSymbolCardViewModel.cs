/*
 * Symbol card for a deal, with name and description and their titles, the opening direction, and a
 * closing direction behind a visibility flag.
 */
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.DealDetails.Symbol;

public interface IDealDetailsSymbolCardViewModel : IViewModel
{
    string SymbolNameTitle { get; }
    string SymbolDescriptionTitle { get; }
    string SymbolName { get; }
    string SymbolDescription { get; }
    string OpeningDirection { get; }
    string ClosingDirection { get; }
    bool IsClosingDirectionVisible { get; }
}
