/*
 * One plugin shown as a card: plugin info, title, context menu items and error analytics, plus its
 * URL, height, settings and report commands, and whether to scroll to it.
 */
using Core.Binding.Core;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Plugins;
using Mobile.ViewModels.Plugins.PluginBottomSheet;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface IPluginCardViewModel :
	IPluginInfoProvider, ITitleProvider, INotifyPropertyChanged, IContextMenuItemsViewModel, IPluginErrorAnalyticSender
{
	IMobileCommand ShowSettingsCommand { get; }
	IMobileCommand ReportPluginCommand { get; }
	string Url { get; }
	bool IsScrollToCard { get; }
	float Height { get; }
}
