/*
 * Declares a navigatable page whose only extra member is an optional symbol search view model.
 */
using System;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.TradingQueue;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.QuickTrade;
using Core.Container;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

public interface IExtendedCloseFilteredPositionsViewModel : INotifyPropertyChanged, IDisposable, INavigatableViewModel
{
	/// <summary>
	/// Nullable, so views bound to it must handle a page that offers no symbol search at all.
	/// </summary>
	ISymbolSearchViewModel? SymbolSearchViewModel { get; }
}
