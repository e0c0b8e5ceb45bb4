using Android.Graphics;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings
{
	/// <summary>
	/// How a price line is drawn on the Android side: colour, width in pixels and dash length in
	/// DIU (0 is a solid line).
	/// </summary>
	public sealed record LineParameters(Color Color, float WidthInPixels, int Dash)
	{
		/// <summary>
		/// The dash of a dotted line, as the domain's line parameters use it.
		/// </summary>
		public const int DotDashLength = Mobile.Domain.Chart.LineParameters.DotDashLength;

		public static LineParameters CreateDotDash(Color color, float widthInPixels)
		{
			return new LineParameters(color, widthInPixels, DotDashLength);
		}
	}
}
