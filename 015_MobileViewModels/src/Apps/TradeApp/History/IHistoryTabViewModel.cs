/*
 * Contract for the history tab: a list of deal rows, realised profit and loss both as text and as
 * a sign, a text describing the filter, loading status, a header, toolbar items and page identity.
 * It raises property changes and must be disposed.
 */
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Deals;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trade.History;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.Trading.Deals;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History.Header;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Analytic;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
	public interface IHistoryTabViewModel : INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Rows are held in a UI-thread collection, and views bind to it directly.
		/// </summary>
		UIThreadCollection<IDealViewModel> Items { get; }
		/// <summary>
		/// Each formatted figure has a matching sign property below, so colour can follow the sign
		/// without parsing the text.
		/// </summary>
		string RealizedPLFormatted { get; }
		string RealizedTotalPLFormatted { get; }
		ProfitSign RealizedPLSign { get; }
		ProfitSign RealizedTotalPLSign { get; }
		string FilterDescriptionString { get; }
		TabsViewType TabsViewType { get; }
		/// <summary>
		/// Loading progress comes through its own view model, not through a flag here.
		/// </summary>
		ILoadingStatusViewModel LoadingStatusViewModel { get; }
		IHistoryTabHeaderViewModelBase HistoryTabHeaderViewModel { get; }
		string Title { get; }
		string AnalyticScreenId { get; }
		/// <summary>
		/// The tab's own toolbar items, read-only for consumers.
		/// </summary>
		IReadOnlyCollection<Base.TabToolbarItems.IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
	}
}
