/*
 * Contract for one symbol row in the find-and-add tree: display text, the symbol behind it, a
 * command that selects it and its includable state; it raises property changes and must be
 * disposed.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

public interface ILightSymbolViewModel : INotifyPropertyChanged, IDisposable
{
    string Name { get; }
    string Description { get; }
    ILightSymbol Symbol { get; }
    IMobileCommand SelectCommand { get; }
    IIncludableSymbolViewModel IncludableSymbolViewModel { get; }
}
