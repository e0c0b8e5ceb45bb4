using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Info
{
    /// <summary>
    /// The details of the symbol held by a symbol context, following the context.
    /// </summary>
    public interface ISymbolInfoContextViewModel : INotifyPropertyChanged, IDisposable
    {
    }
}
