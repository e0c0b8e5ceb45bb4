/*
 * Exposes a message and whether it is shown, with change notifications and disposal.
 */
using Core.Tools.NotifyPropertyChanged;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview
{
	public interface ISymbolStatusMessageViewModel : INotifyPropertyChanged, IViewModel, IDisposable
	{
		bool IsMessageVisible { get; }

		string Message { get; }
	}
}
