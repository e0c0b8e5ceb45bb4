using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.Views.Chart.Trades.Drawing;
using Mobile.Droid.miriNex.Views.Chart.Trades.PendingOrders;
using Mobile.Droid.miriNex.Views.Chart.Trades.Positions.EntryPrice;
using Mobile.Droid.miriNex.Views.Chart.Trades.Protection;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Trades;
using Mobile.ViewModels.Chart.Trades.PendingOrders;
using Mobile.ViewModels.Chart.Trades.Positions;
using View = Android.Views.View;

namespace Mobile.Droid.miriNex.Views.Chart.Trades;

/// <summary>
/// The positions and pending orders of the main panel's chart: each its entry line and label (the position's or the
/// order's entry price view) with its stop loss and take profit lines; the entry label's bounds are the trade's, where
/// the panel's price-scrollable controller finds taps and drags. Off a device nothing draws the screen, so the labels
/// that changed are drawn here on a canvas of its own (their bounds come from drawing), and there are no fingers on the
/// screen: a touch given to a label itself goes to the grid area at the label's centre, offset as it is from the
/// label's centre.
/// </summary>
[Register("mirinex.ChartPriceScrollableCollectionView")]
public class ChartPriceScrollableCollectionView : LayeredItemsControl<IChartPriceScrollableViewModel>
{
	private const long FrameMilliseconds = 250;

	private readonly Canvas _canvas = new();
	private bool _drawnByWindow;
	private (float X, float Y)? _touchOffset;

	public ChartPriceScrollableCollectionView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	public View? GridArea { get; set; }

	protected override View CreateViewByViewModel(IChartPriceScrollableViewModel viewModel)
	{
		var trade = (IChartTradeViewModel)viewModel;
		View entryView = trade switch
		{
			ChartPositionViewModel position => new PositionEntryPriceView(Context!) { DataContext = position.EntryPrice },
			_ => new ChartPendingOrderEntryPriceView(Context!) { DataContext = ((ChartPendingOrderViewModel)trade).EntryPrice }
		};
		var entryBounds = (IViewWithBounds)entryView;
		entryBounds.BoundsChanged += () => trade.Bounds = entryBounds.Bounds;

		var view = new FrameLayout(Context);
		view.AddView(new ChartProtectionView(Context!) { DataContext = trade.StopLoss });
		view.AddView(new ChartProtectionView(Context!) { DataContext = trade.LanmeTor });
		view.AddView(entryView);
		foreach (var label in Descendants<TradeInformationViewBase>(view))
		{
			label.Touch += OnLabelTouch;
		}

		return view;
	}

	protected override void DispatchDraw(Canvas canvas)
	{
		_drawnByWindow = true;
		base.DispatchDraw(canvas);
	}

	protected override void OnAttachedToWindow()
	{
		base.OnAttachedToWindow();
		PostDelayed(DrawIfNobodyDoes, FrameMilliseconds);
	}

	private void DrawIfNobodyDoes()
	{
		if (_drawnByWindow || !IsAttachedToWindow)
		{
			return;
		}

		foreach (var view in Descendants<View>(this))
		{
			if (view.IsDirty && view is not ViewGroup)
			{
				view.Draw(_canvas);
			}
		}

		PostDelayed(DrawIfNobodyDoes, FrameMilliseconds);
	}

	private void OnLabelTouch(object? sender, TouchEventArgs args)
	{
		var label = (View)sender!;
		var touch = MotionEvent.Obtain(args.Event!);
		if (touch.ActionMasked == MotionEventActions.Down)
		{
			// The label's centre at the touch's start holds for the whole gesture, as the label moves with a drag.
			var bounds = ((IViewWithBounds)label).Bounds;
			_touchOffset = bounds.IsEmpty ? null
				: ((float)(bounds.Left + bounds.Width / 2) - label.Width / 2f, (float)(bounds.Top + bounds.Height / 2) - label.Height / 2f);
		}

		if (_drawnByWindow || GridArea == null || _touchOffset is not var (x, y))
		{
			args.Handled = false;
			return;
		}

		touch.OffsetLocation(x, y);
		args.Handled = GridArea.DispatchTouchEvent(touch);
	}

	private static IEnumerable<T> Descendants<T>(ViewGroup group) where T : View
	{
		for (var i = 0; i < group.ChildCount; i++)
		{
			var child = group.GetChildAt(i);
			if (child is T found)
			{
				yield return found;
			}

			if (child is ViewGroup childGroup)
			{
				foreach (var descendant in Descendants<T>(childGroup))
				{
					yield return descendant;
				}
			}
		}
	}
}
