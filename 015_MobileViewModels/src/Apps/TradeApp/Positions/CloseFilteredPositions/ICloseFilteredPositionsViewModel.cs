/*
 * Declares the same filter toggles, close command, command label, analytic screen id, title and
 * OnCollectionChanged hook as ICidConnectionIndependentPageViewModel. It also extends
 * INavigatableViewModel, so an implementation can take part in navigation as a screen of its own.
 * Each of the four toggles is a separate settable property, and the view binds to them one by one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.TradingQueue;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.Domain.Trade.Calculations;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Analytic;
using Mobile.Domain.Promises;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

public interface ICloseFilteredPositionsViewModel : INotifyPropertyChanged, IDisposable, INavigatableViewModel
{
	bool IsBuyTradeSideSelected { get; set; }
	bool IsSellTradeSideSelected { get; set; }
	bool IsNetPnLProfitableSelected { get; set; }
	bool IsNetPnLLosingSelected { get; set; }
	IMobileCommand ClosePositionsCommand { get; }
	string ClosePositionsCommandText { get; }
	string AnalyticScreenId { get; }
	string Title { get; }
	void OnCollectionChanged();
}
