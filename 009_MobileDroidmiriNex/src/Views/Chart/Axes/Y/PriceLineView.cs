using Android.Content;
using Android.Graphics;
using Android.Util;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.ViewModels.Chart.Panels.Title.CurrentBar;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Views.Chart.Axes.Y
{
	/// <summary>
	/// A horizontal line across the panel at a price, with the formatted price in a label at its
	/// right end. The line's height follows the panel's price transformation and is redrawn when
	/// it changes. The label is filled with BackgroundColor (none when null) and its text drawn in
	/// FontColor, else in the line's colour.
	/// </summary>
	public class PriceLineView : PanelPriceView
	{
		private Color _color;
		private Color? _backgroundColor;
		private Color? _fontColor;
		private LineParameters _lineParameters;
		private float _startMargin;

		public PriceLineView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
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

		public Color? BackgroundColor
		{
			get => _backgroundColor;
			set
			{
				_backgroundColor = value;
				Invalidate();
			}
		}

		public Color? FontColor
		{
			get => _fontColor;
			set
			{
				_fontColor = value;
				Invalidate();
			}
		}

		public LineParameters LineParameters
		{
			get => _lineParameters;
			set
			{
				_lineParameters = value;
				Invalidate();
			}
		}

		public void SetStartMargin(float startMarginInPixels)
		{
			_startMargin = startMarginInPixels;
			Invalidate();
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			var y = GetLineY();
			if (y == null || PanelContext == null)
				return;

			var text = PanelContext.PriceFormattingService.Format(Price, BarComponent.Close);
			var textPaintKey = PaintFactory.CreateForText(_fontColor ?? _color, TextSize);
			var textPaint = PaintCache.Instance.GetImmutablePaint(in textPaintKey);
			var padding = LabelPaddingInDiu.ToPixelsFloat();
			var labelWidth = textPaint.MeasureText(text) + 2 * padding;
			var labelHeight = textPaint.Descent() - textPaint.Ascent() + 2 * padding;
			var labelLeft = Width - labelWidth;
			var labelTop = y.Value - labelHeight / 2;

			var lineWidth = _lineParameters?.WidthInPixels ?? DefaultLineWidthProvider.GetDefaultLineWidthInPixels();
			var lineType = _lineParameters is { Dash: > 0 } ? LineType.Dash(_lineParameters.Dash) : default;
			var linePaintKey = new PaintKey(_color.AsArgb(), lineWidth, FillType.Stroke, lineType: lineType);
			canvas.DrawLine(_startMargin, y.Value, labelLeft, y.Value, PaintCache.Instance.GetImmutablePaint(in linePaintKey));

			if (_backgroundColor is { } backgroundColor)
				canvas.DrawRect(labelLeft, labelTop, Width, labelTop + labelHeight, PaintCache.Instance.GetImmutableFillPaint(backgroundColor));

			canvas.DrawText(text, labelLeft + padding, labelTop + padding - textPaint.Ascent(), textPaint);
		}
	}
}
