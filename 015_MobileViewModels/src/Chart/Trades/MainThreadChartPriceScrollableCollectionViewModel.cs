/*
 * Keeps one view model for each position and pending order that passes the chart's filters, and
 * rebuilds the shown list whenever either filtered collection changes. The constructor asserts
 * that it runs on the main thread. It creates filters from the chart context and wraps them as
 * repository filters. It then gets filtered collections from the factories, subscribes to their
 * changes and runs a first Update. Update syncs both dictionaries and caps the result at
 * MaxItemsCount. Dispose removes the subscriptions before it disposes everything the instance
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.PendingOrders;
using Mobile.ViewModels.Chart.Trades.PendingOrders.Filter;
using Mobile.ViewModels.Chart.Trades.Positions;
using Mobile.ViewModels.Chart.Trades.Positions.Filter;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// The positions and pending orders that the panel's chart shows (by its filters), one view model each, on the
	/// main thread; at most MaxItemsCount of them, the rest flagged by the warning image.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(IMainThreadChartPriceScrollableCollectionViewModel))]
	public sealed class MainThreadChartPriceScrollableCollectionViewModel : ViewModel, IMainThreadChartPriceScrollableCollectionViewModel
	{
		/// <summary>
		/// Upper bound on Items. With 80 positions and 50 orders, 130 view models exist, Items
		/// holds 100 of them, and the warning image is turned on.
		/// </summary>
		public const int MaxItemsCount = 100;

		/// <summary>
		/// Format string with one placeholder, which ShowLimitWarning fills with MaxItemsCount.
		/// </summary>
		private const string LimitWarningText = "Only {0} positions and orders can be shown on the chart at once.";

		private readonly IDialogService _dialogService;
		private readonly IChartPendingOrderCollection _orders;
		private readonly IChartPendingOrderFilter _orderFilter;
		/// <summary>
		/// Keyed by order instance. Each entry owns its view model, which is disposed when the
		/// order leaves the filtered collection or when this instance is disposed.
		/// </summary>
		private readonly Dictionary<IOrder, ChartPendingOrderViewModel> _orderViewModels = new();
		private readonly Func<IOrder, IPanelContext, ChartPendingOrderViewModel> _orderViewModelFactory;
		private readonly IPanelContext _panelContext;
		private readonly IChartPositionCollection _positions;
		private readonly IChartPositionFilter _positionFilter;
		/// <summary>
		/// Keyed by position instance, with the same ownership rule as the order dictionary.
		/// </summary>
		private readonly Dictionary<IPosition, ChartPositionViewModel> _positionViewModels = new();
		private readonly Func<IPosition, IPanelContext, ChartPositionViewModel> _positionViewModelFactory;
		/// <summary>
		/// A new array is assigned on each Update and never changed in place, so code reading Items
		/// keeps one consistent snapshot.
		/// </summary>
		private IChartPriceScrollableViewModel[] _items = [];
		private bool _isWarningImageVisible;

		public MainThreadChartPriceScrollableCollectionViewModel(IPanelContext panelContext,
			IChartPositionFilterFactory positionFilterFactory, IChartPendingOrderFilterFactory orderFilterFactory,
			Func<IRepositoryItemsFilter<IPosition>, IChartPositionCollection> positionCollectionFactory,
			Func<IRepositoryItemsFilter<IOrder>, IChartPendingOrderCollection> orderCollectionFactory,
			Func<IPosition, IPanelContext, ChartPositionViewModel> positionViewModelFactory,
			Func<IOrder, IPanelContext, ChartPendingOrderViewModel> orderViewModelFactory,
			IDialogService dialogService, IMobileRelayCommandFactory mobileRelayCommandFactory)
		{
			ThreadAssert.IsMain();
			_panelContext = panelContext;
			_positionViewModelFactory = positionViewModelFactory;
			_orderViewModelFactory = orderViewModelFactory;
			_dialogService = dialogService;

			// Both filters are created here and owned by this instance, which is why Dispose
			// disposes them.
			_positionFilter = positionFilterFactory.Create(panelContext.ChartContext);
			_orderFilter = orderFilterFactory.Create(panelContext.ChartContext);
			// The adapter forwards matching to the chart filter. Subscribing to the adapter's
			// Changed subscribes the handler directly to the chart filter's Changed.
			_positions = positionCollectionFactory(new Filter<IPosition>(_positionFilter.MatchesTheFilter, h => _positionFilter.Changed += h, h => _positionFilter.Changed -= h));
			_orders = orderCollectionFactory(new Filter<IOrder>(_orderFilter.MatchesTheFilter, h => _orderFilter.Changed += h, h => _orderFilter.Changed -= h));

			ShowLimitWarningDialogCommand = mobileRelayCommandFactory.Create(ShowLimitWarning);

			// The subscriptions are made before the first Update, so a change that arrives during
			// construction leads to another Update rather than being lost.
			_positions.Items.Changed += Update;
			_orders.Items.Changed += Update;
			// Runs the initial sync, so Items reflects the current trades as soon as construction
			// ends.
			Update();
		}

		public IEnumerable<IChartPriceScrollableViewModel> Items => _items;

		public bool IsWarningImageVisible
		{
			get => _isWarningImageVisible;
			private set => SetProperty(ref _isWarningImageVisible, value);
		}

		public IMobileCommand ShowLimitWarningDialogCommand { get; }

		/// <summary>
		/// Positions are placed ahead of orders, so when the cap is exceeded, orders are cut first.
		/// For example, 80 positions and 40 orders make 120 entries: Items gets all 80 positions
		/// and the first 20 orders in dictionary order.
		/// </summary>
		private void Update()
		{
			Sync(_positions.Items, _positionViewModels, p => _positionViewModelFactory(p, _panelContext));
			Sync(_orders.Items, _orderViewModels, o => _orderViewModelFactory(o, _panelContext));

			var all = _positionViewModels.Values.Cast<IChartPriceScrollableViewModel>()
				.Concat(_orderViewModels.Values)
				.ToArray();
			// Uses the count before truncation. Exactly 100 entries shows no warning; 101 entries
			// shows it.
			IsWarningImageVisible = all.Length > MaxItemsCount;
			_items = all.Take(MaxItemsCount).ToArray();
			// Raised on every Update, even when the contents did not change, because a new array
			// is always assigned.
			RaisePropertyChanged(nameof(Items));
		}

		/// <summary>
		/// Works in two passes. The first disposes and removes view models whose trade is no longer
		/// present. The second creates view models for trades that have none yet. Trades present in
		/// both passes keep their existing view model, and duplicates in the input collapse into
		/// one entry through the hash set.
		/// </summary>
		private static void Sync<TTrade, TViewModel>(IEnumerable<TTrade> trades, Dictionary<TTrade, TViewModel> viewModels, Func<TTrade, TViewModel> create)
			where TViewModel : IDisposable
		{
			var current = trades.ToHashSet();
			// The keys are copied with ToArray first, because removing entries from the dictionary
			// while enumerating it would throw.
			foreach (var gone in viewModels.Keys.Where(t => !current.Contains(t)).ToArray())
			{
				viewModels[gone].Dispose();
				viewModels.Remove(gone);
			}

			foreach (var trade in current.Where(t => !viewModels.ContainsKey(t)))
			{
				viewModels[trade] = create(trade);
			}
		}

		/// <summary>
		/// Started by the command without being awaited there, so the command does not wait for the
		/// dialog to close.
		/// </summary>
		private async void ShowLimitWarning()
		{
			await _dialogService.ShowMessageBoxAsync(MobileStrings.Warning, string.Format(LimitWarningText, MaxItemsCount), MobileStrings.OK);
		}

		/// <summary>
		/// Unsubscribes first so that no Update runs during teardown. It then disposes the item
		/// view models, then the collections and filters created in the constructor, then the
		/// command.
		/// </summary>
		public override void Dispose()
		{
			_positions.Items.Changed -= Update;
			_orders.Items.Changed -= Update;
			foreach (var viewModel in _positionViewModels.Values)
			{
				viewModel.Dispose();
			}

			foreach (var viewModel in _orderViewModels.Values)
			{
				viewModel.Dispose();
			}

			// The collections are disposed before the filters that their adapters forward to.
			_positions.Dispose();
			_orders.Dispose();
			_positionFilter.Dispose();
			_orderFilter.Dispose();
			ShowLimitWarningDialogCommand.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// A chart filter seen as a repository filter.
		/// </summary>
		private sealed class Filter<T> : IRepositoryItemsFilter<T>
		{
			private readonly Func<T, bool> _matches;
			private readonly Action<Action> _subscribe;
			private readonly Action<Action> _unsubscribe;

			public Filter(Func<T, bool> matches, Action<Action> subscribe, Action<Action> unsubscribe)
			{
				_matches = matches;
				_subscribe = subscribe;
				_unsubscribe = unsubscribe;
			}

			public bool MatchesTheFilter(T item) => _matches(item);

			/// <summary>
			/// These custom accessors pass handlers straight through, so the adapter keeps no
			/// handler list of its own.
			/// </summary>
			public event Action Changed
			{
				add => _subscribe(value);
				remove => _unsubscribe(value);
			}
		}
	}
}
