using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.ViewModels.Main.ScreenOrientation
{
	/// <summary>
	/// The orientation the screen on top allows: a full-screen chart turns with the device, every other screen
	/// stays upright (either way up).
	/// </summary>
	[Export(InstanceKind.Transient, typeof(IScreenOrientationViewModel))]
	public class ScreenOrientationViewModel : ViewModel, IScreenOrientationViewModel
	{
		private readonly ITopViewModelService _topViewModelService;

		public ScreenOrientationViewModel(ITopViewModelService topViewModelService)
		{
			_topViewModelService = topViewModelService;
			_topViewModelService.NavigatableViewModelExceptOverlaysChanged += OnTopViewModelChanged;
		}

		public ScreenOrientation ScreenOrientation => _topViewModelService.NavigatableViewModelExceptOverlays is IFullScreenChartViewModelBase
			? ScreenOrientation.Unspecified
			: ScreenOrientation.PortraitSensor;

		private void OnTopViewModelChanged() => RaisePropertyChanged(nameof(ScreenOrientation));

		public override void Dispose()
		{
			_topViewModelService.NavigatableViewModelExceptOverlaysChanged -= OnTopViewModelChanged;
			base.Dispose();
		}
	}
}
