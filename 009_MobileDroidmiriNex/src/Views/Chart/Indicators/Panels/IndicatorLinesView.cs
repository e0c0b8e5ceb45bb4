/*
 * Draws each indicator line of the panel as a polyline through the visible bars. The line's colour
 * and width come from its LineParameters. A NaN value ends the current run of points, and only
 * runs of at least two points are drawn, so gaps in the data stay empty. The canvas wrapper
 * receives text-bounds caches that the view keeps between draws. The view redraws when ItemsSource
 * is replaced, when its collection raises a change, and when the view is told to invalidate.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Core.Binding.Attributes;
using Mobile.Droid.miriNex.CanvasImplementation;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using PointF = Core.Tools.Chart.PointF;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators.Panels
{
	/// <summary>
	/// Draws the panel's indicator lines over the visible bars, each in its own colour and width;
	/// bars where a line has no value break it.
	/// </summary>
	[Register("mirinex.IndicatorLinesView")]
	public class IndicatorLinesView : PanelSubView
	{
		/// <summary>
		/// Both caches live as long as the view and are handed to every AndroidPixelCanvas it
		/// creates, so measurements are kept from one frame to the next.
		/// </summary>
		private readonly Dictionary<StringPaintKeyKey, Rect> _maxTextBoundsCache = new();
		private readonly Dictionary<StringPaintKeyKey, Rect> _textBoundsCache = new();
		private IReadOnlyList<IIndicatorLineViewModel>? _itemsSource;

		public IndicatorLinesView(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
		}

		[SetToNullAfterBinding]
		public IReadOnlyList<IIndicatorLineViewModel>? ItemsSource
		{
			get => _itemsSource;
			set
			{
				// The view unsubscribes from the old collection before it subscribes to the new
				// one, so a replaced list stops triggering redraws. It also keeps no handler on a
				// list it no longer shows.
				if (_itemsSource is INotifyCollectionChanged oldItems)
				{
					oldItems.CollectionChanged -= OnItemsChanged;
				}

				_itemsSource = value;

				if (_itemsSource is INotifyCollectionChanged newItems)
				{
					newItems.CollectionChanged += OnItemsChanged;
				}

				Invalidate();
			}
		}

		protected override bool DrawInFlingMode => true;

		protected override bool IsDrawAllowed => Width > 0 && ItemsSource != null && PanelViewModel?.PanelContext.YTransformation != null;

		private void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => Invalidate();

		protected override void DrawOnCanvas(Canvas canvas)
		{
			var chartContext = PanelViewModel!.ChartContext;
			var yTransformation = PanelViewModel.PanelContext.YTransformation;
			var viewPort = chartContext.ViewPort;
			var pixelCanvas = new AndroidPixelCanvas(canvas, Context!, _maxTextBoundsCache, _textBoundsCache);
			// One point buffer is shared by all lines. It is cleared at the end of each line, so
			// runs from different lines never join.
			var segment = new List<PointF>();

			foreach (IIndicatorLineViewModel line in ItemsSource!)
			{
				var parameters = line.LineParameters;
				var paintKey = new PaintKey(parameters.Argb, parameters.WidthInDiu.ToPixelsFloat(), FillType.Stroke, true);
				var values = line.DataSeries;
				// The range starts one bar before the first visible bar and ends at the last bar
				// that has data, so the line enters from outside the left edge. Example: index 20
				// with 30 visible bars and 100 values gives bars 19 to 51.
				int first = System.Math.Max(0, viewPort.XCoordinate.Index - 1);
				int last = System.Math.Min(values.Count - 1, viewPort.XCoordinate.Index + viewPort.VisibleRecordCount + 1);

				// The loop goes one step past last, and that step reads as NaN, so the final run
				// of every line is drawn. An empty series reaches only this step and draws
				// nothing.
				for (int index = first; index <= last + 1; index++)
				{
					double value = index <= last ? values[index] : double.NaN;
					if (double.IsNaN(value))
					{
						// A single point cannot make a path, so an isolated value between gaps is
						// not drawn.
						if (segment.Count > 1)
						{
							pixelCanvas.DrawPath(segment.ToArray(), in paintKey);
						}

						segment.Clear();
						continue;
					}

					float x = (float)chartContext.DateTimeTransformationCalculator.GetPixelByIndex(chartContext.DateTimeTransformation, index);
					segment.Add(new PointF(x, (float)yTransformation.GetPixelByPrice(value)));
				}
			}
		}
	}
}
