using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Drawing
{
	/// <summary>
	/// A trade label on the chart: a row of drawable items in a rounded rectangle, left-aligned and
	/// centred on a height in pixels set by SetPositionY. A negative height hides it. The items are
	/// made by the subclass on the first draw and again when it assigns DrawableItems. Its text is the texts it draws,
	/// as a reader of the screen reads the label; the view draws them itself.
	/// </summary>
	public abstract class TradeInformationViewBase : TextView
	{
		private const float VerticalPaddingInDiu = 3;
		private const float CornerRadiusInDiu = 2;

		private IDrawableItem[]? _drawableItems;
		private double _price;
		private float _positionY = -1;

		protected TradeInformationViewBase(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
		{
		}

		/// <summary>
		/// Text measures shared by the label's texts.
		/// </summary>
		protected Dictionary<StringPaintKeyKey, Rect> TextBoundsCache { get; } = new();

		protected IDrawableItem[] DrawableItems
		{
			get => _drawableItems ??= CreateDrawableItems(Resources);
			set
			{
				_drawableItems = value;
				Invalidate();
			}
		}

		public double Price
		{
			get => _price;
			set
			{
				if (_price == value)
					return;

				_price = value;
				OnPriceChanged();
			}
		}

		/// <summary>
		/// The rectangle of the last draw; Empty before the first.
		/// </summary>
		protected RectangleDrawResult RectangleDrawResult { get; private set; }

		public void SetPositionY(float positionY)
		{
			_positionY = positionY;
			Invalidate();
		}

		protected virtual void OnPriceChanged()
		{
			Invalidate();
		}

		protected abstract IDrawableItem[] CreateDrawableItems(Resources? resources);

		protected abstract Paint GetFillPaint();

		protected virtual Paint? GetRectangleStrokePaint() => null;

		protected override void OnDraw(Canvas canvas)
		{
			var shownText = _positionY < 0 ? string.Empty : string.Join("  ", DrawableItems.OfType<DrawableText>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)));
			if (Text != shownText)
				Text = shownText;

			if (_positionY < 0)
			{
				RectangleDrawResult = new RectangleDrawResult(Bounds.Empty);
				return;
			}

			var items = DrawableItems;
			float width = 0;
			float contentHeight = 0;
			foreach (var item in items)
			{
				width += item.Width;
				if (item.Height > contentHeight)
					contentHeight = item.Height;
			}

			var height = contentHeight + 2 * VerticalPaddingInDiu.ToPixelsFloat();
			var top = _positionY - height / 2;
			var cornerRadius = CornerRadiusInDiu.ToPixelsFloat();

			canvas.DrawRoundRect(0, top, width, top + height, cornerRadius, cornerRadius, GetFillPaint());
			if (GetRectangleStrokePaint() is { } strokePaint)
				canvas.DrawRoundRect(0, top, width, top + height, cornerRadius, cornerRadius, strokePaint);

			float x = 0;
			foreach (var item in items)
			{
				item.Draw(canvas, x, _positionY);
				x += item.Width;
			}

			RectangleDrawResult = new RectangleDrawResult(Bounds.CreateByRectCoordinates(0, top, width, top + height));
		}
	}

	/// <summary>
	/// Where a trade label's rectangle was last drawn, in pixels of the view.
	/// </summary>
	public readonly record struct RectangleDrawResult(Bounds Bounds);
}
