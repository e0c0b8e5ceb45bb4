using Core.Tools.Application.Instrumentation.Log;
using System;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Navigation
{
	/// <summary>
	/// Back goes to the top screen of the back stack: a screen that handles back itself gets it;
	/// otherwise the screen is closed, and when it is the last one the user is asked whether to exit the application.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IBackPressedUIThreadHandler))]
	public class BackPressedUIThreadHandler : IBackPressedUIThreadHandler
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BackPressedUIThreadHandler));

		private readonly Lazy<IConfirmApplicationExitService> _confirmApplicationExitService;
		private readonly IMainThreadDispatcher _mainThreadDispatcher;
		private readonly INavigationService _navigationService;
		private readonly IUIThreadBackStack _uiThreadBackStack;

		public BackPressedUIThreadHandler(IUIThreadBackStack uiThreadBackStack, INavigationService navigationService, Lazy<IConfirmApplicationExitService> confirmApplicationExitService,
			IMainThreadDispatcher mainThreadDispatcher)
		{
			_uiThreadBackStack = uiThreadBackStack;
			_navigationService = navigationService;
			_confirmApplicationExitService = confirmApplicationExitService;
			_mainThreadDispatcher = mainThreadDispatcher;
		}

		public void OnBackPressed(bool hardwareBackPressed)
		{
			var backStack = _uiThreadBackStack.UIThreadBackStack;
			var topViewModel = backStack.Count > 0 ? backStack[backStack.Count - 1].ViewModel : null;

			_logger.Info($"Back pressed (hardware: {hardwareBackPressed}) on {topViewModel?.GetType().Name ?? "nothing"}");

			// The screens' view models and the navigation are the main thread's.
			_mainThreadDispatcher.ExecuteAsync(() => HandleBackPressed(topViewModel), nameof(BackPressedUIThreadHandler));
		}

		private void HandleBackPressed(INavigatableViewModel topViewModel)
		{
			switch (topViewModel)
			{
				case null:
					return;
				case IDroidSpecificCustomBackPressedHandlerViewModel droidHandler:
					droidHandler.HandleBackPressed();
					return;
				case IAllPlatformsCustomBackPressedHandlerViewModel handler:
					handler.HandleBackPressed();
					return;
				// The algo app's web view goes back in its history first; past it the app handles back itself.
				case IAlgoAppViewModel { CanGoBack: true } algoApp:
					algoApp.GoBackViewInteraction.Request();
					return;
				case IAlgoAppViewModel algoApp:
					algoApp.HandleBackPressed();
					return;
			}

			if (_navigationService.CanCloseWithoutKillApp())
			{
				_navigationService.TryDisposeAndClose(topViewModel);
			}
			else
			{
				_confirmApplicationExitService.Value.Start();
			}
		}
	}
}
