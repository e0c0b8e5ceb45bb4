using System;
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Symbols.Info
{
    /// <summary>
    /// One row of a symbol's details: a header and its value, both following their sources.
    /// </summary>
    public interface ISymbolPropertyViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string Header { get; }

        string Value { get; }
    }
}
