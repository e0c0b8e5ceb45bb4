/*
 * Overview card with commands that list all alerts, open the new-alert screen and create alerts
 * quickly. The quick-creation commands are held in an array.
 */
using Core.Binding.Core;
using Mobile.Domain.Async;
using Mobile.ViewModels.Symbols.Info;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewPriceAlertCardViewModel : ISymbolOverviewCardViewModel, IDisposable, INotifyPropertyChanged
{
	IMobileCommand ViewAllPriceAlertsCommandAsync { get; }
	IMobileCommand NewPriceAlertViewCommand { get; }
	IMobileCommand[] QuickPriceAlertCreationCommands { get; }
}
