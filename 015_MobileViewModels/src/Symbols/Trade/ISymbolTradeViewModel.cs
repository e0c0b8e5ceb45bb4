/*
 * Contract of a trade panel that reports whether quick trade is on and is started and stopped
 * through Activate and Deactivate.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Trade;

public interface ISymbolTradeViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    bool IsQuickTradeEnabled { get; }
    void Activate();
    void Deactivate();
}
