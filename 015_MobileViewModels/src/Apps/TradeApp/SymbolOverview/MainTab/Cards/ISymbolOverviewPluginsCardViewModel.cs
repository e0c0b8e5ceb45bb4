/*
 * Overview card that holds plugin cards in a UI-thread collection, with a visibility flag. It is
 * disposable and raises change notifications.
 */
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Symbols.Info;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewPluginsCardViewModel :
	ISymbolOverviewCardViewModel, IDisposable, INotifyPropertyChanged
{
	UIThreadCollection<IPluginCardViewModel> PluginCards { get; }
	bool IsVisible { get; }
}
