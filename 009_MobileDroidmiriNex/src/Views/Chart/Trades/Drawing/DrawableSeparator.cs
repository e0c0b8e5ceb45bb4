/*
 * A thin vertical bar that sits between the parts of a trade label. Its size and colour stay
 * unknown until ApplyResources turns the height and width into pixels and reads the colour with
 * its alpha halved. Draw centres the bar on the given y.
 */
using Android.Content.Res;
using Android.Graphics;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Drawing
{
	/// <summary>
	/// A thin vertical line between the parts of an expanded trade label, in the label's text
	/// colour at half opacity.
	/// </summary>
	public sealed class DrawableSeparator : IDrawableItem
	{
		private readonly float _heightInDiu;
		private readonly int _colorResourceId;
		private Color _color;

		public DrawableSeparator(float heightInDiu, int colorResourceId)
		{
			_heightInDiu = heightInDiu;
			_colorResourceId = colorResourceId;
		}

		public float Width { get; private set; }

		public float Height { get; private set; }

		/// <summary>
		/// This must run before Draw, since Width, Height and the colour are set only here. It
		/// returns the item itself so it can be built inline in an item array.
		/// </summary>
		public IDrawableItem ApplyResources(Resources resources)
		{
			Width = 1.ToPixelsFloat();
			Height = _heightInDiu.ToPixelsFloat();
			var color = resources.GetColor(_colorResourceId, null);
			// Only the alpha is halved. Example: a fully opaque colour (255) becomes 127 after the
			// integer division.
			_color = new Color(color.R, color.G, color.B, (byte)(color.A / 2));
			return this;
		}

		public void Draw(Canvas canvas, float x, float centerY)
		{
			// The bar stretches Height/2 above and below centerY. Its fill paint comes from the
			// shared PaintCache.
			canvas.DrawRect(x, centerY - Height / 2, x + Width, centerY + Height / 2, PaintCache.Instance.GetImmutableFillPaint(_color));
		}
	}

	public static class DrawableSeparatorFactory
	{
		/// <summary>
		/// The entry-price separator is 12 diu tall and uses the position-details text colour.
		/// </summary>
		public static DrawableSeparator CreateForEntryPrice() => new(12, Resource.Color.text_positionDetails);
	}
}
