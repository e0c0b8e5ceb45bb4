/*
 * A titled, read-only text value for a futures setting, with OnUpdated to be called when its
 * underlying data updates.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols
{
    public interface ISymbolFuturesSettingsValueViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string Value { get; }
        string Title { get; }
        void OnUpdated();
    }
}
