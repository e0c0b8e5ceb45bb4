using Android.Content;
using Android.Util;

namespace Mobile.Droid.miriNex.Views.Chart.Axes.Y
{
	/// <summary>
	/// A price line whose height is set in pixels by its owner (a line being dragged), while the
	/// label still shows the bound price. Until a height is set it follows the price.
	/// </summary>
	public class PixelPriceLineView : PriceLineView
	{
		private float? _positionY;

		public PixelPriceLineView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void SetPositionY(float positionY)
		{
			_positionY = positionY;
			Invalidate();
		}

		protected override float? GetLineY() => _positionY ?? base.GetLineY();
	}
}
