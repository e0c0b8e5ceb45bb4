/*
 * Chooses the copying screen that matches how an account follows a strategy provider, and swaps
 * the current screen for it. The follower found for the provider and account selects the screen:
 * no status goes to start copying, PendingSubscribe goes to add funds, and FullyStopped goes to
 * restart copying. The method returns true only when it navigated. It returns false when the
 * current view model already is the target screen, or when the status is any other value.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

[Export(InstanceKind.Singleton, typeof(ICopyAccountScreenSwitcherService))]
public class CopyAccountScreenSwitcherService : ICopyAccountScreenSwitcherService
{
	private readonly INavigationService _navigationService;

	private readonly IStrategyFollowerDetectionService _strategyFollowerDetectionService;

	public CopyAccountScreenSwitcherService(IStrategyFollowerDetectionService strategyFollowerDetectionService, INavigationService navigationService)
	{
		_strategyFollowerDetectionService = strategyFollowerDetectionService;
		_navigationService = navigationService;
	}

	/// <summary>
	/// Callers can use the returned flag to tell whether the current view model was closed by this
	/// call.
	/// </summary>
	public bool SwitchScreenIfNeeded(IStrategyProvider provider, ICIdTraderAccount account, INavigatableViewModel currentViewModel, ActionMenuLocation actionMenuLocation)
	{
		IFollower? follower = _strategyFollowerDetectionService.FindFollowerForStrategyProvider(provider, account);
		FollowerStatus? followerStatus = follower?.FollowerStatus;
		// A missing status, which includes the case where no follower exists for this provider and
		// account, leads to the start-copying screen.
		if (followerStatus.HasValue)
		{
			switch (followerStatus.GetValueOrDefault())
			{
			case FollowerStatus.PendingSubscribe:
				if (currentViewModel is IAddFundsViewModel)
				{
					return false;
				}
				// The current screen is disposed and closed before the push, so the target screen
				// replaces it instead of stacking on top of it.
				_navigationService.TryDisposeAndClose(currentViewModel);
				_navigationService.Push(typeof(AddFundsViewModel), new AddFundsViewModelParameter
				{
					Follower = follower!,
					ActionMenuLocation = actionMenuLocation
				});
				return true;
			case FollowerStatus.FullyStopped:
				if (currentViewModel is IRestartCopyingViewModel)
				{
					return false;
				}
				_navigationService.TryDisposeAndClose(currentViewModel);
				_navigationService.Push(typeof(RestartCopyingViewModel), new RestartCopyingViewModelParameter
				{
					Follower = follower!,
					ActionMenuLocation = actionMenuLocation
				});
				return true;
			}
		}
		else
		{
			// Returning false here stops the same start-copying screen from being closed and
			// reopened in a loop.
			if (currentViewModel is IStartCopyingViewModel)
			{
				return false;
			}
			_navigationService.TryDisposeAndClose(currentViewModel);
			// The start-copying screen gets identifiers instead of a follower object.
			// account.TraderId must be set, because .Value on a null nullable throws
			// InvalidOperationException.
			_navigationService.Push(typeof(StartCopyingViewModel), new StartCopyingViewModelParameters
			{
				StrategyProviderId = provider.Id,
				SelectedAccountParameters = new ParentAccountParameters(account.TraderId!.Value, account.PlantId, account.Environment),
				ActionMenuLocation = actionMenuLocation
			});
			return true;
		}
		// Reached for any status other than PendingSubscribe or FullyStopped: no navigation
		// happens.
		return false;
	}
}
