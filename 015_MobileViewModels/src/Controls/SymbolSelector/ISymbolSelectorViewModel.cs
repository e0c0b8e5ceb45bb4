/*
 * Symbol selector with a bindable item list, an optional selected item and a select command. It
 * raises property changes and is disposable.
 */
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.Controls.SymbolSelector
{
    public interface ISymbolSelectorViewModel : INotifyPropertyChanged, IDisposable
    {
        IList<ISymbolSelectorItemViewModel> Symbols { get; }
        ISymbolSelectorItemViewModel? SelectedSymbol { get; set; }

        IMobileCommand SelectSymbolCommand { get; }
    }
}
