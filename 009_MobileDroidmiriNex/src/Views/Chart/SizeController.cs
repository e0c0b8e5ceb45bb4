/*
 * Copies a view's current width and height into the horizontal and vertical size providers, once
 * at construction and again on every SizeChanged until it is disposed.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart
{
	public class SizeController : IDisposable
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger("SizeController");
		private readonly IHorizontalSizeProvider _horizontalSizeProvider;
		private readonly IViewWithSize _view;
		private readonly IVerticalSizeProvider _verticalSizeProvider;

		public SizeController(IViewWithSize view, IHorizontalSizeProvider horizontalSizeProvider, IVerticalSizeProvider verticalSizeProvider)
		{
			_view = view;
			_horizontalSizeProvider = horizontalSizeProvider;
			_verticalSizeProvider = verticalSizeProvider;

			_view.SizeChanged += OnSizeChanged;
			OnSizeChanged();
		}

		private void OnSizeChanged()
		{
			var width = _view.Width;
			var height = _view.Height;

			// If either dimension is NaN, the error is logged and neither provider is updated, so
			// both keep their previous values.
			if (double.IsNaN(width) || double.IsNaN(height))
			{
				_logger.Error("_view width or height is NaN");
				return;
			}

			_horizontalSizeProvider.WidthInPixels = width;
			_verticalSizeProvider.HeightInPixels = height;
		}

		/// <summary>
		/// Disposing only unsubscribes, so the providers keep the last size written.
		/// </summary>
		public void Dispose()
		{
			_view.SizeChanged -= OnSizeChanged;
		}
	}
}
