using Android.Views;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Services;

namespace Mobile.Droid.miriNex.Views.Chart.Zoom
{
	/// <summary>
	/// Turns each pinch step into new zoom parameters of the panel's chart: the bar width is scaled
	/// by the detector's scale factor through the zoom service.
	/// </summary>
	public class ZoomGestureListener : ScaleGestureDetector.SimpleOnScaleGestureListener
	{
		private readonly IPanelViewModel _panelViewModel;
		private readonly IZoomService _zoomService;

		public ZoomGestureListener(IPanelViewModel panelViewModel, IZoomService zoomService)
		{
			_panelViewModel = panelViewModel;
			_zoomService = zoomService;
		}

		public override bool OnScaleBegin(ScaleGestureDetector detector) => true;

		public override bool OnScale(ScaleGestureDetector detector)
		{
			var chartContext = _panelViewModel.ChartContext;
			chartContext.ZoomParameters = _zoomService.Scale(chartContext.ZoomParameters, detector.ScaleFactor);
			return true;
		}
	}
}
