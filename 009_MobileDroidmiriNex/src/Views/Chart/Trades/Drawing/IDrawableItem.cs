using Android.Content.Res;
using Android.Graphics;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Drawing
{
	/// <summary>
	/// One piece of a trade label drawn in a row: text, an icon, a gap or a separator. Sizes are in
	/// pixels and read from resources by ApplyResources.
	/// </summary>
	public interface IDrawableItem
	{
		float Width { get; }

		float Height { get; }

		/// <summary>
		/// Reads the item's sizes and colours; returns the item itself so rows can be listed inline.
		/// </summary>
		IDrawableItem ApplyResources(Resources resources);

		/// <summary>
		/// Draws the item with its left edge at x, centred on centerY.
		/// </summary>
		void Draw(Canvas canvas, float x, float centerY);
	}
}
