using Android.Graphics;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Views.Chart.Axes
{
	/// <summary>
	/// Paint keys of the chart's labels, drawn through PaintCache.
	/// </summary>
	public static class PaintFactory
	{
		/// <summary>
		/// Anti-aliased filled text of the colour and size (in pixels).
		/// </summary>
		public static PaintKey CreateForText(Color color, float textSize)
		{
			return new PaintKey(color.AsArgb(), fillType: FillType.Fill, textSize: textSize);
		}
	}
}
