using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.Droid.ViewModels.TestTools.UiTweakTools
{
	/// <summary>
	/// The UI tweak test tool: edits the gesture parameters in UiTweaks. An empty field leaves the
	/// parameter as it is.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(UiTweakToolsViewModel))]
	public sealed class UiTweakToolsViewModel : ViewModel, INavigatableViewModel
	{
		public string AnalyticScreenId => AnalyticScreen.UiTweakTestTool;

		public decimal? ZoomScrollRatio
		{
			get => UiTweaks.ZoomScrollRatio;
			set
			{
				if (value is { } ratio && ratio != UiTweaks.ZoomScrollRatio)
				{
					UiTweaks.ZoomScrollRatio = ratio;
					RaisePropertyChanged();
				}
			}
		}

		public decimal? MotionEventsInARowToStartScrolling
		{
			get => UiTweaks.MotionEventsInARowToStartScrolling;
			set
			{
				if (value is { } count && (int)count != UiTweaks.MotionEventsInARowToStartScrolling)
				{
					UiTweaks.MotionEventsInARowToStartScrolling = (int)count;
					RaisePropertyChanged();
				}
			}
		}
	}
}
