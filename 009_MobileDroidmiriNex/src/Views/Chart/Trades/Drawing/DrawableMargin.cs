using Android.Content.Res;
using Android.Graphics;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Drawing
{
	/// <summary>
	/// An empty gap of a fixed width (in DIU) between the pieces of a trade label.
	/// </summary>
	public sealed class DrawableMargin : IDrawableItem
	{
		private readonly float _widthInDiu;

		public DrawableMargin(float widthInDiu)
		{
			_widthInDiu = widthInDiu;
		}

		public float Width { get; private set; }

		public float Height => 0;

		public IDrawableItem ApplyResources(Resources resources)
		{
			Width = _widthInDiu.ToPixelsFloat();
			return this;
		}

		public void Draw(Canvas canvas, float x, float centerY)
		{
		}
	}

	public static class MarginFactory
	{
		public static DrawableMargin CreateSmall() => new(2);

		public static DrawableMargin CreateStandard() => new(4);

		public static DrawableMargin CreateBig() => new(8);
	}
}
