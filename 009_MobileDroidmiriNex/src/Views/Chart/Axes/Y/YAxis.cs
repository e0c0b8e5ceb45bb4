using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Mobile.Droid.miriNex.Views.Chart.Axes.Y
{
	/// <summary>
	/// The price scale at the right of a panel: a separator line at its left edge and a label at
	/// each price that has a horizontal grid line, formatted with the panel's precision.
	/// </summary>
	[Register("mirinex.YAxis")]
	public class YAxis : PanelSubView
	{
		private const float LabelPaddingInPixels = 8;
		private readonly Paint _separatorPaint = new() { StrokeWidth = 1 };
		private readonly Paint _labelPaint = new();
		private int _scalePrecision;

		public YAxis(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
			_labelPaint.TextSize = Resources.GetDimension(Resource.Dimension.chart_floating_text_size);
		}

		public int ScalePrecision
		{
			get => _scalePrecision;
			set
			{
				_scalePrecision = value;
				Invalidate();
			}
		}

		public Color SeparatorStroke
		{
			get => _separatorPaint.Color;
			set
			{
				_separatorPaint.Color = value;
				Invalidate();
			}
		}

		public Color LabelForeground
		{
			get => _labelPaint.Color;
			set
			{
				_labelPaint.Color = value;
				Invalidate();
			}
		}

		protected override bool DrawInFlingMode => true;

		protected override bool IsDrawAllowed => Height > 0 && PanelViewModel?.PanelContext.YTransformation != null;

		protected override void DrawOnCanvas(Canvas canvas)
		{
			canvas.DrawLine(0, 0, 0, Height, _separatorPaint);

			var panelContext = PanelViewModel!.PanelContext;
			foreach (double price in PanelViewModel.GetHorizontalLines())
			{
				float y = (float)panelContext.YTransformation.GetPixelByPrice(price);
				string text = price.ToString("F" + ScalePrecision, CultureInfo.CurrentCulture);
				canvas.DrawText(text, LabelPaddingInPixels, y + _labelPaint.TextSize / 2, _labelPaint);
			}
		}
	}
}
