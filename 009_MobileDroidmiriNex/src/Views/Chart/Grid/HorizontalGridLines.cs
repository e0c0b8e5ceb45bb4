using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Mobile.Droid.miriNex.Views.Chart.Grid
{
	/// <summary>
	/// Horizontal grid lines of a panel at the round prices its view model gives; the Y axis
	/// labels the same prices.
	/// </summary>
	[Register("mirinex.HorizontalGridLines")]
	public class HorizontalGridLines : PanelSubView
	{
		private readonly Paint _paint = new() { StrokeWidth = 1 };

		public HorizontalGridLines(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
		}

		public Color StrokeColor
		{
			get => _paint.Color;
			set
			{
				_paint.Color = value;
				Invalidate();
			}
		}

		protected override bool DrawInFlingMode => true;

		protected override bool IsDrawAllowed => Height > 0 && PanelViewModel?.PanelContext.YTransformation != null;

		protected override void DrawOnCanvas(Canvas canvas)
		{
			var yTransformation = PanelViewModel!.PanelContext.YTransformation;
			foreach (double price in PanelViewModel.GetHorizontalLines())
			{
				float y = (float)yTransformation.GetPixelByPrice(price);
				canvas.DrawLine(0, y, Width, y, _paint);
			}
		}
	}
}
