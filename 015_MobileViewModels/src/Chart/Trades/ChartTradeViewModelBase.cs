using System;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.PendingOrders;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Trades
{
	/// <summary>
	/// A trade (position, pending order or their prototypes) on the chart. It owns the entry line
	/// view model and the stop loss and take profit line view models, which all share the trade's
	/// validatable entry price. A drag goes to the part the touch started on: a protection line,
	/// or the entry line of a pending order. Works on the main thread.
	/// </summary>
	public abstract class ChartTradeViewModelBase<TEntryPriceViewModel, TTrade, TProtection> : BoundsViewModelBase, IChartTradeViewModel
		where TEntryPriceViewModel : class
		where TTrade : class, IDomainObjectWithId
	{
		private readonly IEntryPriceValidatableValueSource _entryPriceValidatableValueSource;
		private PriceScrollableViewModelTap _activeTap = PriceScrollableViewModelTap.Undefined;
		private bool _isSelected;

		protected ChartTradeViewModelBase(INavigationService navigationService,
			TTrade trade,
			IPanelContext panelContext,
			IEntryPriceViewModelFactory<TEntryPriceViewModel, TTrade> entryPriceViewModelFactory,
			TProtection stopLoss,
			TProtection lanmeTor,
			IChartProtectionViewModelFactory<TProtection> protectionViewModelFactory,
			Func<TTrade, IEntryPriceValidatableValueSource> entryPriceValidatableValueSourceFactory)
		{
			NavigationService = navigationService;
			Trade = trade;
			PanelContext = panelContext;

			_entryPriceValidatableValueSource = entryPriceValidatableValueSourceFactory(trade);
			EntryPrice = entryPriceViewModelFactory.Create(trade, panelContext, _entryPriceValidatableValueSource);
			StopLoss = protectionViewModelFactory.Create(stopLoss, _entryPriceValidatableValueSource, panelContext);
			LanmeTor = protectionViewModelFactory.Create(lanmeTor, _entryPriceValidatableValueSource, panelContext);

			SelectedItemContext.ChangedInMainThread += UpdateIsSelected;
			UpdateIsSelected();
		}

		protected INavigationService NavigationService { get; }

		protected TTrade Trade { get; }

		protected IPanelContext PanelContext { get; }

		public TEntryPriceViewModel EntryPrice { get; }

		public IChartProtectionViewModel StopLoss { get; }

		public IChartProtectionViewModel LanmeTor { get; }

		public IDomainObjectWithId DomainObjectWithId => Trade;

		public bool IsSelected
		{
			get => _isSelected;
			private set
			{
				if (_isSelected == value)
				{
					return;
				}

				_isSelected = value;
				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		private Domain.Context.IThreadSafeNullableContext<IDomainObjectWithId> SelectedItemContext =>
			PanelContext.ChartContext.ThreadSafeChartContext.SelectedPriceScrollableItemContext;

		public abstract void HandleLongTap();

		/// <summary>
		/// Selected while the chart's selected item is this trade (same id and kind). Prototypes
		/// override this to be always selected.
		/// </summary>
		protected virtual bool CalculateIsSelected()
		{
			var selected = SelectedItemContext.MainThreadValue;
			return selected is not null && selected.Id == Trade.Id && selected.GetType() == Trade.GetType();
		}

		private void UpdateIsSelected()
		{
			IsSelected = CalculateIsSelected();
			StopLoss.SetIsSelected(IsSelected);
			LanmeTor.SetIsSelected(IsSelected);
		}

		public void TouchDown(PriceScrollableViewModelTap viewModelTap)
		{
			ThreadAssert.IsMain();
			_activeTap = viewModelTap;
			switch (viewModelTap)
			{
				case PriceScrollableViewModelTap.TappedOnStopLossProtection:
					StopLoss.TouchDown();
					break;
				case PriceScrollableViewModelTap.TappedOnLanmeTorProtection:
					LanmeTor.TouchDown();
					break;
				case PriceScrollableViewModelTap.TappedOnDetails when EntryPrice is IPendingOrderEntryPriceViewModel pendingOrderEntryPrice:
					pendingOrderEntryPrice.TouchDown();
					break;
			}
		}

		public void Scroll(double yPrice)
		{
			ThreadAssert.IsMain();
			switch (_activeTap)
			{
				case PriceScrollableViewModelTap.TappedOnStopLossProtection:
					StopLoss.Scroll(yPrice);
					break;
				case PriceScrollableViewModelTap.TappedOnLanmeTorProtection:
					LanmeTor.Scroll(yPrice);
					break;
				case PriceScrollableViewModelTap.TappedOnDetails when EntryPrice is IPendingOrderEntryPriceViewModel pendingOrderEntryPrice:
					pendingOrderEntryPrice.Scroll(yPrice);
					break;
			}
		}

		/// <summary>
		/// The part the touch started on gets TouchUp and applies its drag; the others were not touched (a protection
		/// not yet set would otherwise be sent as removed).
		/// </summary>
		public void TouchUp()
		{
			ThreadAssert.IsMain();
			var activeTap = _activeTap;
			_activeTap = PriceScrollableViewModelTap.Undefined;
			switch (activeTap)
			{
				case PriceScrollableViewModelTap.TappedOnStopLossProtection:
					StopLoss.TouchUp();
					break;
				case PriceScrollableViewModelTap.TappedOnLanmeTorProtection:
					LanmeTor.TouchUp();
					break;
				case PriceScrollableViewModelTap.TappedOnDetails when EntryPrice is IPendingOrderEntryPriceViewModel pendingOrderEntryPrice:
					pendingOrderEntryPrice.TouchUp();
					break;
			}
		}

		public void CancelScroll()
		{
			ThreadAssert.IsMain();
			_activeTap = PriceScrollableViewModelTap.Undefined;
			StopLoss.CancelScroll();
			LanmeTor.CancelScroll();
			(EntryPrice as IPendingOrderEntryPriceViewModel)?.CancelScroll();
		}

		public override void Dispose()
		{
			SelectedItemContext.ChangedInMainThread -= UpdateIsSelected;
			StopLoss.Dispose();
			LanmeTor.Dispose();
			(EntryPrice as IDisposable)?.Dispose();
			_entryPriceValidatableValueSource.Dispose();
			base.Dispose();
		}
	}
}
