/*
 * Disposable holder of the symbol overview screen's tab view models, exposed as an array.
 */
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

public interface ISymbolOverviewTabsProvider :
	IDisposable
{
	ITabViewModel[] Tabs { get; }
}
