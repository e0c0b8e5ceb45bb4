/*
 * Draws thin vertical lines across the panel. The line spacing is a whole number of bars, chosen
 * from the current bar width. The lines sit on bar indexes that are multiples of that step, so
 * they move with the bars when the chart scrolls. Setting the colour or the zoom parameters
 * redraws the view.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Mobile.ViewModels.Chart;

namespace Mobile.Droid.miriNex.Views.Chart.Grid
{
	/// <summary>
	/// Vertical grid lines of a panel on every n-th bar, n chosen from the zoom so the lines stay
	/// about <see cref="OptimalStepPixels"/> pixels apart.
	/// </summary>
	[Register("mirinex.VerticalGridLines")]
	public class VerticalGridLines : PanelSubView
	{
		private const double OptimalStepPixels = 120;
		private readonly Paint _paint = new() { StrokeWidth = 1 };
		private IZoomParameters? _zoomParameters;

		public VerticalGridLines(Context context, IAttributeSet? attrs = null) : base(context, attrs)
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

		public IZoomParameters? ZoomParameters
		{
			get => _zoomParameters;
			set
			{
				_zoomParameters = value;
				Invalidate();
			}
		}

		protected override bool DrawInFlingMode => true;

		/// <summary>
		/// Drawing is skipped until the view has a width and the zoom gives a positive bar width,
		/// so the division below never divides by zero.
		/// </summary>
		protected override bool IsDrawAllowed => Width > 0 && ZoomParameters is { TotalBarWidthPixels: > 0 };

		protected override void DrawOnCanvas(Canvas canvas)
		{
			var chartContext = PanelViewModel!.ChartContext;
			var viewPort = chartContext.ViewPort;
			// Example: a bar width of 50 px gives 120 / 50 = 2.4, rounded up to a line every 3
			// bars. With bars wider than 120 px the step stays at 1.
			int barsBetweenLines = Math.Max(1, (int)Math.Ceiling(OptimalStepPixels / ZoomParameters!.TotalBarWidthPixels));
			// The start is rounded down to a multiple of the step. Example: first visible index 10
			// with step 3 gives 9, so the lines always fall on the same bars.
			int first = viewPort.XCoordinate.Index - viewPort.XCoordinate.Index % barsBetweenLines;
			// The extra bar past the visible count covers a bar that is only partly shown at the
			// right edge.
			int last = viewPort.XCoordinate.Index + viewPort.VisibleRecordCount + 1;

			for (int index = first; index <= last; index += barsBetweenLines)
			{
				float x = (float)chartContext.DateTimeTransformationCalculator.GetPixelByIndex(chartContext.DateTimeTransformation, index);
				canvas.DrawLine(x, 0, x, Height, _paint);
			}
		}
	}
}
