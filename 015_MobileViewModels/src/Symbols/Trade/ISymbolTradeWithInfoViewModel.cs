/*
 * Contract that groups a trade header, a trade panel and a market order command into one view
 * model. Activate and Deactivate start and stop it, and Dispose releases it.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Context;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Trade;

public interface ISymbolTradeWithInfoViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    void Activate();
    void Deactivate();
    ISymbolTradeHeaderViewModel SymbolTradeHeaderViewModel { get; }
    ISymbolTradeViewModel TradeViewModel { get; }
    IMobileCommand MarketOrderCommand { get; }
}
