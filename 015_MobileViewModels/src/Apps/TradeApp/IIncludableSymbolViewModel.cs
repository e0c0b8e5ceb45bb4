/*
 * Describes a bindable, disposable row whose inclusion state is read through IsIncluded and
 * flipped through an asynchronous command. Property change notification lets a view follow
 * IsIncluded as it changes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Extensions;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp;

public interface IIncludableSymbolViewModel : INotifyPropertyChanged, IDisposable
{
	bool IsIncluded { get; }
	IAsyncMobileCommand ToggleIsIncludedCommand { get; }
}
