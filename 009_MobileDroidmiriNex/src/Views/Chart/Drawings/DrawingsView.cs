using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Mobile.Domain.Application.Themes;
using Mobile.Droid.miriNex.CanvasImplementation;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Infrastructure;
using Mobile.Views.Drawings;
using Mobile.ViewModels.Chart.Drawings;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings
{
	/// <summary>
	/// Renders the drawings of a panel (lines, shapes, Fibonacci tools, ...) that the drawings
	/// controller hands it, through 003's drawing renderer in the chart's colours.
	/// </summary>
	[Register("mirinex.DrawingsView")]
	public class DrawingsView : PanelSubView, IDrawingsView
	{
		private readonly Dictionary<StringPaintKeyKey, Rect> _maxTextBoundsCache = new();
		private readonly Dictionary<StringPaintKeyKey, Rect> _textBoundsCache = new();
		private IReadOnlyList<IRenderingModel> _renderingModels = [];
		private Theme _chartTheme;

		public DrawingsView(Context context, IAttributeSet? attrs = null) : base(context, attrs)
		{
		}

		public IReadOnlyList<IRenderingModel> RenderingModels
		{
			get => _renderingModels;
			set => _renderingModels = value ?? [];
		}

		/// <summary>
		/// The drawings take their colours from the theme, so a theme change redraws them.
		/// </summary>
		public Theme ChartTheme
		{
			get => _chartTheme;
			set
			{
				_chartTheme = value;
				Invalidate();
			}
		}

		protected override bool DrawInFlingMode => true;

		protected override bool IsDrawAllowed => RenderingModels.Count > 0;

		protected override void DrawOnCanvas(Canvas canvas)
		{
			var pixelCanvas = new AndroidPixelCanvas(canvas, Context!, _maxTextBoundsCache, _textBoundsCache);
			var args = new DrawingsRendererArgs(pixelCanvas, PanelViewModel!.ColorsViewModel.Configuration);
			CommonInfrastructureServices.DrawingRenderer.Render(RenderingModels, in args);
		}
	}
}
