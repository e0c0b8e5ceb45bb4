/*
 * Draws a pending order's label on the chart as a row of drawable items: the order type and size
 * between margins. While the label is selected, a separator and a close mark follow. The base view
 * lays out and draws DrawableItems inside a rectangle. This class supplies the items, the fill
 * paint and the outline paint. After each draw it records where the close mark starts, so
 * OnTouchEvent can run CloseSingleTapCommand when the finger lifts over it. BoundsChanged is
 * raised after every draw.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Chart.Trades.Drawing;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Trades.PendingOrders;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.PendingOrders
{
	/// <summary>
	/// Label of a pending order on the chart: its type and size, plus a close mark while it is
	/// selected. A selected valid order is filled with its colour; otherwise the label is filled
	/// with the chart background and outlined in the order's colour. A tap on the close mark runs
	/// CloseSingleTapCommand.
	/// </summary>
	public class PendingOrderDetailsView : TradeInformationViewBase, IViewWithBounds
	{
		private const string CloseMark = "✕";

		/// <summary>
		/// All three texts share the base view's TextBoundsCache.
		/// </summary>
		private readonly DrawableText _drawableType;
		private readonly DrawableText _drawableSize;
		private readonly DrawableText _drawableClose;

		private PendingOrderTypeWithTradeSide _pendingOrderTypeWithTradeSide;
		private string? _formattedSize;
		private bool _isSelected;
		/// <summary>
		/// An order counts as valid until told otherwise. The flag only matters while the label is
		/// selected.
		/// </summary>
		private bool _isValidOrder = true;
		private Color _backgroundColor;
		private Color _color;
		/// <summary>
		/// A value of -1 means no close mark is showing. OnTouchEvent then skips the close-mark
		/// check.
		/// </summary>
		private float _closeLeft = -1;

		public PendingOrderDetailsView(Context context, IAttributeSet? attributeSet)
			: base(context, attributeSet!)
		{
			var textColor = Resource.Color.text_positionDetails;
			_drawableType = DrawableTextFactory.Create(textColor, TextBoundsCache);
			_drawableSize = DrawableTextFactory.Create(textColor, TextBoundsCache);
			_drawableClose = DrawableTextFactory.Create(textColor, TextBoundsCache);
			_drawableClose.Text = CloseMark;
		}

		public PendingOrderTypeWithTradeSide PendingOrderTypeWithTradeSide
		{
			get => _pendingOrderTypeWithTradeSide;
			set
			{
				_pendingOrderTypeWithTradeSide = value;
				_drawableType.Text = ToText(value);
				Invalidate();
			}
		}

		public string? FormattedSize
		{
			get => _formattedSize;
			set
			{
				_formattedSize = value;
				_drawableSize.Text = value;
				Invalidate();
			}
		}

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				// The item list is rebuilt only when the selection really changes. The new array
				// adds or removes the close mark.
				if (_isSelected == value)
					return;

				_isSelected = value;
				DrawableItems = CreateDrawableItems(Resources);
			}
		}

		public bool IsValidOrder
		{
			get => _isValidOrder;
			set
			{
				_isValidOrder = value;
				Invalidate();
			}
		}

		public Color BackgroundColor
		{
			get => _backgroundColor;
			set
			{
				_backgroundColor = value;
				Invalidate();
			}
		}

		public Color Color
		{
			get => _color;
			set
			{
				_color = value;
				Invalidate();
			}
		}

		public IMobileCommand? CloseSingleTapCommand { get; set; }

		public Bounds Bounds => RectangleDrawResult.Bounds;

		public event Action? BoundsChanged;

		protected override IDrawableItem[] CreateDrawableItems(Resources? resources)
		{
			// Without resources no item can be measured, so the label gets no items.
			if (resources is null)
				return Array.Empty<IDrawableItem>();

			// Layout: big margin, type, standard margin, size, big margin.
			var items = new IDrawableItem[]
			{
				MarginFactory.CreateBig().ApplyResources(resources),
				_drawableType.ApplyResources(resources),
				MarginFactory.CreateStandard().ApplyResources(resources),
				_drawableSize.ApplyResources(resources),
				MarginFactory.CreateBig().ApplyResources(resources),
			};

			if (!_isSelected)
				return items;

			// When selected, a separator, a big margin, the close mark and a final big margin are
			// added. OnDraw depends on this order.
			return
			[
				.. items,
				DrawableSeparatorFactory.CreateForEntryPrice().ApplyResources(resources),
				MarginFactory.CreateBig().ApplyResources(resources),
				_drawableClose.ApplyResources(resources),
				MarginFactory.CreateBig().ApplyResources(resources),
			];
		}

		/// <summary>
		/// Example: a selected valid order is filled with its own colour. An unselected or invalid
		/// order is filled with the chart background.
		/// </summary>
		protected override Paint GetFillPaint()
		{
			return PaintCache.Instance.GetImmutableFillPaint(IsFilled ? _color : _backgroundColor);
		}

		/// <summary>
		/// Only an unfilled label gets an outline, 1 diu wide in the order's colour. A new Paint is
		/// made on every call.
		/// </summary>
		protected override Paint? GetRectangleStrokePaint()
		{
			if (IsFilled)
				return null;

			var paint = new Paint { AntiAlias = true, Color = _color, StrokeWidth = 1.ToPixelsFloat() };
			paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
			return paint;
		}

		private bool IsFilled => _isSelected && _isValidOrder;

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			// The close mark is the last two items: the mark and the margin after it.
			_closeLeft = _isSelected ? (float)(RectangleDrawResult.Bounds.Right - _drawableClose.Width - DrawableItems[^1].Width) : -1;

			BoundsChanged.Raise();
		}

		/// <summary>
		/// Touches outside the close mark, or any touch when no command is set, go to the base
		/// view.
		/// </summary>
		public override bool OnTouchEvent(MotionEvent e)
		{
			if (_closeLeft < 0 || CloseSingleTapCommand is null)
				return base.OnTouchEvent(e);

			var bounds = RectangleDrawResult.Bounds;
			var isOnCloseMark = e.GetX() >= _closeLeft && e.GetX() <= bounds.Right && e.GetY() >= bounds.Top && e.GetY() <= bounds.Bottom;
			if (!isOnCloseMark)
				return base.OnTouchEvent(e);

			// Inside the close mark every event is consumed, so the gesture stays with this view.
			// The command runs only on Up, and only if it can execute.
			if (e.ActionMasked == MotionEventActions.Up && CloseSingleTapCommand.CanExecute())
				CloseSingleTapCommand.Execute();

			return true;
		}

		private static string ToText(PendingOrderTypeWithTradeSide value)
		{
			// Stop-limit orders get a combined text. An unknown value shows an empty type.
			return value switch
			{
				PendingOrderTypeWithTradeSide.BuyLimit => MobileStrings.BuyLimit,
				PendingOrderTypeWithTradeSide.SellLimit => MobileStrings.SellLimit,
				PendingOrderTypeWithTradeSide.BuyStop => MobileStrings.BuyStop,
				PendingOrderTypeWithTradeSide.SellStop => MobileStrings.SellStop,
				PendingOrderTypeWithTradeSide.BuyStopLimit => $"{MobileStrings.Buy} {MobileStrings.StopLimit}",
				PendingOrderTypeWithTradeSide.SellStopLimit => $"{MobileStrings.Sell} {MobileStrings.StopLimit}",
				_ => string.Empty,
			};
		}
	}
}
