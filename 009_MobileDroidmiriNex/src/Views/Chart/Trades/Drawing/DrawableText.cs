using System.Collections.Generic;
using Android.Content.Res;
using Android.Graphics;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Chart.Axes;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Drawing
{
	/// <summary>
	/// A text of a trade label in the colour of a colour resource. Empty text takes no room.
	/// </summary>
	public sealed class DrawableText : IDrawableItem
	{
		private readonly int _colorResourceId;
		private readonly Dictionary<StringPaintKeyKey, Rect> _textBoundsCache;
		private PaintKey _paintKey;

		public DrawableText(int colorResourceId, Dictionary<StringPaintKeyKey, Rect> textBoundsCache)
		{
			_colorResourceId = colorResourceId;
			_textBoundsCache = textBoundsCache;
		}

		public string? Text { get; set; }

		public float Width => string.IsNullOrEmpty(Text) ? 0 : _paintKey.GetTextBounds(Text, _textBoundsCache).Width();

		public float Height => string.IsNullOrEmpty(Text) ? 0 : _paintKey.GetMaxTextBounds(Text, _textBoundsCache).Height();

		public IDrawableItem ApplyResources(Resources resources)
		{
			_paintKey = PaintFactory.CreateForText(resources.GetColor(_colorResourceId, null),
				resources.GetDimension(Resource.Dimension.chart_floating_text_size));
			return this;
		}

		public void Draw(Canvas canvas, float x, float centerY)
		{
			if (string.IsNullOrEmpty(Text))
				return;

			var paint = PaintCache.Instance.GetImmutablePaint(in _paintKey);
			// The baseline sits so that the font's ascent-to-descent box is centred on centerY.
			var baseline = centerY - (paint.Ascent() + paint.Descent()) / 2;
			canvas.DrawText(Text, x, baseline, paint);
		}
	}
}
