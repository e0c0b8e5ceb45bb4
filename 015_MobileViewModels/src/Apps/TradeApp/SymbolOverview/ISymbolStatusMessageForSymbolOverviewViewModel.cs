/*
 * Contract combining property change notification and disposal; it declares no members of its own.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Symbols.Status;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview
{
	public interface ISymbolStatusMessageForSymbolOverviewViewModel : INotifyPropertyChanged, IDisposable
	{
	}
}
