/*
 * Contract of a symbol trade header. It exposes a quotes view model and the states of its status
 * and favorite buttons, raises property changes, is switched by Activate and Deactivate and is
 * released by Dispose.
 */
using System;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Context;
using Mobile.ViewModels.Symbols.Trade.Quotes;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Trade
{
    public interface ISymbolTradeHeaderViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        void Activate();
        void Deactivate();
        ISymbolTradeQuotesViewModel QuotesViewModel { get; }
        StatusButtonStatus StatusButtonStatus { get; }
        FavoriteButtonStatus FavoriteButtonStatus { get; }
    }
}
