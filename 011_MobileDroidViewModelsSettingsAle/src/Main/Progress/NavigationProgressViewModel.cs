using System;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.ViewModels.Main.Progress
{
	/// <summary>
	/// A navigation is in progress from the moment the navigation service starts it until the UI back stack has
	/// changed, that is until the screen it leads to is shown.
	/// </summary>
	[Export(InstanceKind.Transient, typeof(INavigationProgressViewModel))]
	public class NavigationProgressViewModel : ViewModel, INavigationProgressViewModel
	{
		private readonly INavigationService _navigationService;
		private readonly IUIBackStackMainThreadEventSource _uiBackStackMainThreadEventSource;
		private bool _isInProgress;

		public NavigationProgressViewModel(INavigationService navigationService, IUIBackStackMainThreadEventSource uiBackStackMainThreadEventSource)
		{
			_navigationService = navigationService;
			_uiBackStackMainThreadEventSource = uiBackStackMainThreadEventSource;
			_navigationService.BeforeNavigate += OnBeforeNavigate;
			_uiBackStackMainThreadEventSource.AfterUIBackStackChanged += OnAfterUIBackStackChanged;
		}

		public bool IsInProgress
		{
			get => _isInProgress;
			private set => SetProperty(ref _isInProgress, value);
		}

		private void OnBeforeNavigate() => IsInProgress = true;

		private void OnAfterUIBackStackChanged() => IsInProgress = false;

		public override void Dispose()
		{
			_navigationService.BeforeNavigate -= OnBeforeNavigate;
			_uiBackStackMainThreadEventSource.AfterUIBackStackChanged -= OnAfterUIBackStackChanged;
			base.Dispose();
		}
	}
}
