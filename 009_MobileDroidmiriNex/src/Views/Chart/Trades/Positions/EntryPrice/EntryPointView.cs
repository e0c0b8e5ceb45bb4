/*
 * Draws a dot at the point where a position was opened. The dot's x comes from the chart's time
 * mapping at TimeInUtc, and its y from the panel's price mapping at Price. The view listens to the
 * panel context's price and time transformation events and redraws when either changes. Changing
 * any bound property also redraws it.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Core.Binding.Attributes;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Controllers;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Positions.EntryPrice
{
	/// <summary>
	/// A dot where a position was opened: at its entry time across and its entry price up the
	/// panel. It is redrawn when the panel's price or time mapping changes, and not drawn without
	/// an entry time or a panel.
	/// </summary>
	public class EntryPointView : ViewWithMemoryTracking, IPriceTransformationChangedListener, IDateTimeTransformationChangedListener
	{
		/// <summary>
		/// The radius is given in diu and turned into pixels on every draw.
		/// </summary>
		private const float RadiusInDiu = 3;

		private IPanelContext? _panelContext;
		private double _price;
		private DateTime? _timeInUtc;
		private Color _color;

		public EntryPointView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
		{
		}

		public double Price
		{
			get => _price;
			set
			{
				_price = value;
				Invalidate();
			}
		}

		public DateTime? TimeInUtc
		{
			get => _timeInUtc;
			set
			{
				_timeInUtc = value;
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

		[SetToNullAfterBinding]
		public IPanelContext? PanelContext
		{
			get => _panelContext;
			set
			{
				// The view stops listening to the old context before it starts listening to the
				// new one. Without this, a replaced context would keep a reference to this view
				// and keep redrawing it.
				if (_panelContext != null)
				{
					_panelContext.PriceTransformationChangedEvent.RemoveListener(this);
					_panelContext.ChartContext.DateTimeTransformationChangedEvent.RemoveListener(this);
				}

				_panelContext = value;

				if (_panelContext != null)
				{
					_panelContext.PriceTransformationChangedEvent.AddListener(this);
					_panelContext.ChartContext.DateTimeTransformationChangedEvent.AddListener(this);
				}

				Invalidate();
			}
		}

		public void OnYTransformationChanged() => Invalidate();

		public void OnDateTimeTransformationChanged() => Invalidate();

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			// Nothing is drawn until the panel has a price mapping and an entry time is set.
			if (_panelContext?.YTransformation is not { } yTransformation || _timeInUtc is not { } timeInUtc)
				return;

			var chartContext = _panelContext.ChartContext;
			// The chart's time mapping can also be absent, for example before the chart first lays
			// out, and then no dot is drawn.
			if (chartContext.DateTimeTransformation is not { } dateTimeTransformation)
				return;

			var x = (float)chartContext.DateTimeTransformationCalculator.GetPixelByDateTime(dateTimeTransformation, timeInUtc);
			var y = (float)yTransformation.GetPixelByPrice(_price);

			canvas.DrawCircle(x, y, RadiusInDiu.ToPixelsFloat(), PaintCache.Instance.GetImmutableFillPaint(_color));
		}
	}
}
