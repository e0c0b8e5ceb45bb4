/*
 * Declares the contract for a protection's details view model. It is a disposable view model that
 * raises property-change notifications and exposes two read-only texts: the title and a pips value
 * combined with its title.
 */
using Mobile.Domain.Protection;
using Mobile.Domain.Trade.Calculations;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.ValueSources.Threading;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.ValueSources;
using System;
using System.Threading.Tasks;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades
{
	public interface IProtectionDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
	{
		string Title { get; }
		/// <summary>
		/// A separate text from Title, so a view can bind to each one on its own.
		/// </summary>
		string PipsWithTitle { get; }
	}
}
