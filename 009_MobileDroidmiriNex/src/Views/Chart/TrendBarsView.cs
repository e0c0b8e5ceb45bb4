using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Mobile.Droid.miriNex.CanvasImplementation;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Infrastructure;
using Mobile.ViewModels.Chart.Context;
using Mobile.Views.TrendBars;

namespace Mobile.Droid.miriNex.Views.Chart
{
	/// <summary>
	/// Draws the panel's visible trend bars in its plot type through 003's trend-bar drawers, and
	/// reports its size so the panel's view port follows it (and its drawings' controller, whose gestures it takes).
	/// </summary>
	[Register("mirinex.TrendBarsView")]
	public class TrendBarsView : PanelSubView, IViewWithSize, Mobile.ViewModels.Base.MvcAbstractions.IViewWithSize
	{
		private readonly Dictionary<StringPaintKeyKey, Rect> _maxTextBoundsCache = new();
		private readonly Dictionary<StringPaintKeyKey, Rect> _textBoundsCache = new();

		public TrendBarsView(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
		}

		public event Action? SizeChanged;

		protected override bool DrawInFlingMode => true;

		protected override bool IsDrawAllowed => Width > 0 && Height > 0 && PanelViewModel?.PanelContext.YTransformation != null;

		protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
		{
			base.OnSizeChanged(width, height, oldWidth, oldHeight);
			SizeChanged?.Invoke();
		}

		protected override void DrawOnCanvas(Canvas canvas)
		{
			var panelViewModel = PanelViewModel!;
			IChartContext chartContext = panelViewModel.ChartContext;

			// A new drawer each pass, so a changed plot type, theme or period shows at once.
			ITrendBarsDrawer drawer = CommonInfrastructureServices.TrendBarDrawerFactory.Create(
				panelViewModel.PlotTypeViewModel.PlotType,
				panelViewModel.ColorsViewModel.Theme,
				panelViewModel.ChartContextViewModel.ChartFramePeriod);

			var pixelCanvas = new AndroidPixelCanvas(canvas, Context!, _maxTextBoundsCache, _textBoundsCache);
			var drawingArgs = new DrawingArgs(chartContext.ViewPort, chartContext.ZoomParameters, chartContext.UIThreadDataManager,
				chartContext.DateTimeTransformation, panelViewModel.PanelContext.YTransformation, IsInFlingMode, pixelCanvas,
				chartContext.DateTimeTransformationCalculator);

			drawer.Draw(in drawingArgs);
		}

		int IViewWithSize.Width => Width;

		int IViewWithSize.Height => Height;
	}
}
