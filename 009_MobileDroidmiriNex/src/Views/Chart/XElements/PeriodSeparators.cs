/*
 * Walks the bars from the first visible index to one past the last visible one. It compares each
 * bar's user time with the time of the bar before it and draws a full-height line at the bar's x
 * pixel when the day or month changes. Whether days or months are separated is judged once per
 * draw, from the gap between the first bar and the bar before it.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.ChartFrames;

namespace Mobile.Droid.miriNex.Views.Chart.XElements
{
	/// <summary>
	/// Dashed vertical lines where a new day starts (on charts with bars shorter than a day) or a
	/// new month starts (on longer bars), in the user's time.
	/// </summary>
	[Register("mirinex.PeriodSeparators")]
	public class PeriodSeparators : PanelSubView
	{
		private readonly Paint _paint = new() { StrokeWidth = 1 };
		private ChartFramePeriod? _chartFramePeriod;

		public PeriodSeparators(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
		}

		public Color Stroke
		{
			get => _paint.Color;
			set
			{
				_paint.Color = value;
				Invalidate();
			}
		}

		public ChartFramePeriod? ChartFramePeriod
		{
			get => _chartFramePeriod;
			set
			{
				_chartFramePeriod = value;
				Invalidate();
			}
		}

		protected override bool DrawInFlingMode => true;

		protected override bool IsDrawAllowed => Width > 0 && ChartFramePeriod != null;

		protected override void DrawOnCanvas(Canvas canvas)
		{
			var chartContext = PanelViewModel!.ChartContext;
			var calculator = chartContext.DateTimeTransformationCalculator;
			var viewPort = chartContext.ViewPort;
			int recordCount = chartContext.UIThreadDataManager.RecordCount;
			// The walk starts at 1 or later because each bar needs the bar before it, and it ends
			// at recordCount - 1, the last record. For example, Index 0, VisibleRecordCount 50 and
			// 30 records give first 1 and last 29.
			int first = Math.Max(1, viewPort.XCoordinate.Index);
			int last = Math.Min(recordCount - 1, viewPort.XCoordinate.Index + viewPort.VisibleRecordCount + 1);
			// With fewer than two records, last ends up below first and nothing is drawn.
			if (last < first)
			{
				return;
			}

			// Uses the plain times, not the user times. A gap of a day or more between bars means
			// months are separated; hourly bars (a one-hour gap) separate days.
			bool separateMonths = calculator.GetDateTimeByIndex(first) - calculator.GetDateTimeByIndex(first - 1) >= TimeSpan.FromDays(1);
			DateTime previous = calculator.GetUserDateTimeByIndex(first - 1);
			for (int index = first; index <= last; index++)
			{
				DateTime current = calculator.GetUserDateTimeByIndex(index);
				// The year is compared too, so the same month in different years still counts as a
				// new period.
				bool isNewPeriod = separateMonths
					? current.Month != previous.Month || current.Year != previous.Year
					: current.Date != previous.Date;
				if (isNewPeriod)
				{
					float x = (float)calculator.GetPixelByIndex(chartContext.DateTimeTransformation, index);
					canvas.DrawLine(x, 0, x, Height, _paint);
				}

				previous = current;
			}
		}
	}
}
