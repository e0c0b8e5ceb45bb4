/*
 * Extends the shared main page view model with the action bar, drawer, navigation progress and
 * screen orientation view models that the Android activity binds. It also reports whether the
 * first spot quote has arrived. It subscribes to quotes only while none has come. The first
 * handler call that finds the client's flag set unsubscribes and raises a change of
 * IsFirstSpotQuoteReceived, so bindings hear of it once. Dispose detaches the handler and disposes
 * the four extra view models before the base.
 */
using System;
using Core.Container;
using Mobile.Domain.Algo;
using Mobile.Domain.Application;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Droid.ViewModels.Main.Progress;
using Mobile.Droid.ViewModels.Main.ScreenOrientation;
using Mobile.Infrastructure.Server.Symbol.Quotes;
using Mobile.ViewModels.Apps;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Apps.BottomMenu;
using Mobile.ViewModels.Apps.Menu;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.BalanceLine;
using Mobile.ViewModels.Controls.Drawer;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Notifications;

namespace Mobile.Droid.ViewModels.Main
{
	/// <summary>
	/// The main activity's view model: the shared main page and the parts only the Android activity binds. The first
	/// spot quote is announced once, when it arrives.
	/// </summary>
	[Export(InstanceKind.Transient, typeof(IDroidMainPageViewModel))]
	public class DroidMainPageViewModel : MainPageViewModelBase, IDroidMainPageViewModel
	{
		private readonly ISpotQuoteReceiveClient _spotQuoteReceiveClient;

		public DroidMainPageViewModel(
			IMainApplicationInitializedSignalService mainApplicationInitializedSignalService,
			Func<IMenuViewModel> menuViewModelFactory,
			Func<INotificationPanelViewModel> notificationPaneViewModelFactory,
			Func<IBalanceLineViewModel> balanceLineViewModelFactory,
			Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
			Func<IFullScreenProgressViewModel> fullScreenProgressViewModelFactory,
			Func<IBottomMenuViewModel> tabsViewModelFactory,
			Func<IGlobalActionButtonWrapperViewModel> floatingButtonViewModelFactory,
			Func<IAlgoAppUrlViewModel> algoAppUrlViewModelFactory,
			IAlgoAppEnabilityProvider algoAppEnabilityProvider,
			IActionBarViewModel actionBarViewModel,
			IDrawerViewModel drawerViewModel,
			INavigationProgressViewModel navigationProgressViewModel,
			IScreenOrientationViewModel screenOrientationViewModel,
			ISpotQuoteReceiveClient spotQuoteReceiveClient)
			: base(mainApplicationInitializedSignalService, menuViewModelFactory, notificationPaneViewModelFactory, balanceLineViewModelFactory,
				fluidOnBoardingRibbonViewModelFactory, fullScreenProgressViewModelFactory, tabsViewModelFactory, floatingButtonViewModelFactory,
				algoAppUrlViewModelFactory, algoAppEnabilityProvider)
		{
			ActionBarViewModel = actionBarViewModel;
			DrawerViewModel = drawerViewModel;
			NavigationProgressViewModel = navigationProgressViewModel;
			ScreenOrientationViewModel = screenOrientationViewModel;
			_spotQuoteReceiveClient = spotQuoteReceiveClient;
			// If the first quote came before this view model was made, the property is already
			// true and no subscription is needed.
			if (!_spotQuoteReceiveClient.WasFirstQuoteReceived)
			{
				_spotQuoteReceiveClient.QuoteReceived += OnQuoteReceived;
			}
		}

		public IActionBarViewModel ActionBarViewModel { get; }

		public IDrawerViewModel DrawerViewModel { get; }

		public INavigationProgressViewModel NavigationProgressViewModel { get; }

		public IScreenOrientationViewModel ScreenOrientationViewModel { get; }

		/// <summary>
		/// Read from the client on each access rather than stored here.
		/// </summary>
		public bool IsFirstSpotQuoteReceived => _spotQuoteReceiveClient.WasFirstQuoteReceived;

		private void OnQuoteReceived(ISpotQuote spotQuote)
		{
			// The handler re-checks the client's flag instead of treating this quote as the first.
			// While the flag is still false, it returns and stays subscribed for the next quote.
			if (!_spotQuoteReceiveClient.WasFirstQuoteReceived)
			{
				return;
			}

			_spotQuoteReceiveClient.QuoteReceived -= OnQuoteReceived;
			RaisePropertyChanged(nameof(IsFirstSpotQuoteReceived));
		}

		public override void Dispose()
		{
			// Runs whether or not the handler already removed itself after the first quote.
			_spotQuoteReceiveClient.QuoteReceived -= OnQuoteReceived;
			ActionBarViewModel.Dispose();
			DrawerViewModel.Dispose();
			(NavigationProgressViewModel as IDisposable)?.Dispose();
			(ScreenOrientationViewModel as IDisposable)?.Dispose();
			base.Dispose();
		}
	}
}
