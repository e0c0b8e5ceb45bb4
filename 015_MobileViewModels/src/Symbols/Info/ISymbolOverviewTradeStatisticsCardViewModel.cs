/*
 * A trade statistics card listing server trade statistic items; OnCurrentCultureChanged tells it
 * that the culture changed, and it is disposable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Info
{
	public interface ISymbolOverviewTradeStatisticsCardViewModel : IViewModel, INotifyPropertyChanged, IDisposable
	{
		void OnCurrentCultureChanged();
		IEnumerable<IServerTradeStatisticItemViewModel> Items { get; }
	}
}
