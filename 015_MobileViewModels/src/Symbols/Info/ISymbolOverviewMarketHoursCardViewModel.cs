/*
 * The market hours card of a symbol overview: whether it is visible, the trade sessions and
 * holidays as UI-thread collections, and the futures expiration and last trade dates. It expands
 * and collapses through IExpandableViewModel, and OnUpdated lets its owner push an update to the
 * card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Time;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.ValueStorage;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Info
{
	public interface ISymbolOverviewMarketHoursCardViewModel : IViewModel, INotifyPropertyChanged, IExpandableViewModel, IDisposable
	{
		bool IsVisible { get; }
		IUIThreadCollection<ISymbolTradingIntervalViewModel> TradeSessions { get; }
		ISymbolFuturesSettingsValueViewModel ExpirationDate { get; }
		ISymbolFuturesSettingsValueViewModel LastTradeDate { get; }
		IUIThreadCollection<ISymbolHolidayViewModel> Holidays { get; }
		void OnUpdated();
	}
}
