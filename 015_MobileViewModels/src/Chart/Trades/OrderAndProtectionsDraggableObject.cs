/*
 * Moves a pending order's entry price and its stop-loss and lanmeTor protections as one drag, so
 * each protection keeps the offset it had from the entry when the touch began. TouchDown takes a
 * snapshot of all three prices. Each Scroll moves the entry to the finger price and shifts every
 * protection in the snapshot by the same amount. TouchUp or CancelScroll ends the gesture. The
 * snapshots hold only between TouchDown and TouchUp, so Scroll needs a TouchDown first.
 */
using Mobile.ViewModels.Chart.Trades.PendingOrders;

namespace Mobile.ViewModels.Chart.Trades
{
	public class OrderAndProtectionsDraggableObject : IDraggableObject
	{
		private readonly IPendingOrderEntryPriceViewModel _pendingOrderEntryPriceViewModel;
		private readonly IChartProtectionViewModel _stopLossViewModel;
		private readonly IChartProtectionViewModel _lanmeTorViewModel;
		private double _entryPrice;
		private double? _stopLossProtectionPrice;
		private double? _lanmeTorProtectionPrice;

		public OrderAndProtectionsDraggableObject(
			IPendingOrderEntryPriceViewModel pendingOrderEntryPriceViewModel,
			IChartProtectionViewModel stopLossViewModel,
			IChartProtectionViewModel lanmeTorViewModel)
		{
			_pendingOrderEntryPriceViewModel = pendingOrderEntryPriceViewModel;
			_stopLossViewModel = stopLossViewModel;
			_lanmeTorViewModel = lanmeTorViewModel;
		}

		public void TouchDown()
		{
			_pendingOrderEntryPriceViewModel.TouchDown();

			// These prices are read after the entry view model's TouchDown. Later Scroll calls
			// offset from these fixed values, not from the current prices, so movement does not
			// build up across Scroll calls.
			_entryPrice = _pendingOrderEntryPriceViewModel.Price;
			_stopLossProtectionPrice = _stopLossViewModel.ProtectionPrice;
			_lanmeTorProtectionPrice = _lanmeTorViewModel.ProtectionPrice;

			// A protection with no price is neither selected nor moved during the drag.
			_stopLossViewModel.SetIsSelected(_stopLossProtectionPrice.HasValue);
			_lanmeTorViewModel.SetIsSelected(_lanmeTorProtectionPrice.HasValue);
		}

		public void Scroll(double price)
		{
			// Example: an entry of 1.2000 at touch down with the finger at 1.2050 gives a
			// difference of -0.0050, so a stop loss of 1.1950 in the snapshot is scrolled to
			// 1.2000.
			double difference = _entryPrice - price;

			_pendingOrderEntryPriceViewModel.Scroll(price);
			if (_stopLossProtectionPrice.HasValue)
			{
				((IDraggableObject) _stopLossViewModel).Scroll(_stopLossProtectionPrice.Value - difference);
			}

			if (_lanmeTorProtectionPrice.HasValue)
			{
				((IDraggableObject) _lanmeTorViewModel).Scroll(_lanmeTorProtectionPrice.Value - difference);
			}
		}

		public void CancelScroll()
		{
			((IDraggableObject) _stopLossViewModel).CancelScroll();
			((IDraggableObject) _lanmeTorViewModel).CancelScroll();
			_pendingOrderEntryPriceViewModel.CancelScroll();
		}

		public void TouchUp()
		{
			// When the dragged entry leaves the order invalid, both protections are reset before
			// the entry finishes its own TouchUp.
			if (!_pendingOrderEntryPriceViewModel.IsValidOrder)
			{
				_stopLossViewModel.ResetProtectionPrice();
				_lanmeTorViewModel.ResetProtectionPrice();
			}

			_pendingOrderEntryPriceViewModel.TouchUp();

			// Cleared so that a Scroll without a new TouchDown leaves the protections where they
			// are.
			_stopLossProtectionPrice = null;
			_lanmeTorProtectionPrice = null;

			_stopLossViewModel.SetIsSelected(true);
			_lanmeTorViewModel.SetIsSelected(true);
		}
	}
}
