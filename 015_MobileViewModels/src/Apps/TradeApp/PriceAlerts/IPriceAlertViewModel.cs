/*
 * Contract for one row of a price alert list. It wraps an IPriceAlert and exposes the symbol name,
 * a thread-safe symbol status, the price as a number and as text, and the condition text, with
 * cancel and select-symbol commands.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.ViewModels.ValueSources.Threading;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

public interface IPriceAlertViewModel : INotifyPropertyChanged, IViewModel, IDisposable
{
	IThreadSafeValueSourceViewModel<ISymbolStatus> SymbolStatus { get; }

	string SymbolName { get; }

	IMobileCommand CancelPriceAlertCommand { get; }
	IMobileCommand SelectSymbolCommand { get; }
	IPriceAlert PriceAlert { get; }
	decimal Price { get; }
	string PriceString { get; }
	string ConditionString { get; }
}
