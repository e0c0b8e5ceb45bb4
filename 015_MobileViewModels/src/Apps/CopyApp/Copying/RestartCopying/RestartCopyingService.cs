/*
 * Adds funds to an existing follower and then restarts its copying, reporting each outcome through
 * notifications. The public method runs in a fixed order: it rejects removed strategies, waits for
 * the funds service to be ready, deposits, sends analytics, checks for cancellation and then
 * restarts. A failed deposit stops the flow with a deposit-specific notification. A cancellation
 * after a successful deposit, or a failed restart, shows the cannot-restart notification. Null
 * results from the cancellation-handling wrappers are replaced with fallback values.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Copy;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying.Notifications;
using Mobile.ViewModels.Extensions;
using IPublicCancellationToken = Core.Tools.Cancellation.IPublicCancellationToken;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying
{
    [Export(InstanceKind.Singleton, typeof(IRestartCopyingService))]
    public class RestartCopyingService : IRestartCopyingService
    {
        private readonly IAnalyticService _analyticService;
        private readonly ICopyingManagementService _copyingManagementService;
        private readonly IFollowerFundsManagementService _followerFundsManagementService;
        private readonly IRestartCopyingNotificationFactory _restartCopyingNotificationFactory;

        public RestartCopyingService(
            ICopyingManagementService copyingManagementService,
            IRestartCopyingNotificationFactory restartCopyingNotificationFactory,
            IFollowerFundsManagementService followerFundsManagementService,
            IAnalyticService analyticService)
        {
            _copyingManagementService = copyingManagementService;
            _restartCopyingNotificationFactory = restartCopyingNotificationFactory;
            _followerFundsManagementService = followerFundsManagementService;
            _analyticService = analyticService;
        }

        public async Task<bool> AddFundsAndRestartCopyingAsync(
            IFollower follower,
            decimal amountToAdd,
            string depositCurrency,
            decimal? equityBefore,
            string? addFundsAnalyticMethod,
            ICIdTraderAccount cIdTraderAccount,
            decimal equityStopLoss,
            IPublicCancellationToken cancellationToken)
        {
            var status = follower.StrategyProvider.Status;
            // A removed strategy returns false at once, with no deposit and no notification.
            if (status == StrategyProviderStatus.Removed)
            {
                return false;
            }
            // The funds service must be ready before AddFundsAsync is called.
            await _followerFundsManagementService.ReadyAsync(cancellationToken);

            var addFundsResult = await TryAddFunds(follower, amountToAdd, cancellationToken);
            if (addFundsResult != DepositInvestmentResult.Success)
            {
                // Only a failed deposit produces a notification built from the deposit result,
                // amount and currency, and the restart is then not attempted.
                ShowAddFundsFailedNotification(addFundsResult, amountToAdd, depositCurrency, follower, cIdTraderAccount);
                return false;
            }
            // Analytics is sent only after a successful deposit and before the cancellation check,
            // so a deposit followed by cancellation is still tracked.
            SendAddFundsAnalytics(follower, amountToAdd, equityBefore, addFundsAnalyticMethod);

            // Cancellation is checked after the deposit. The funds may already be added, yet
            // copying is not restarted and false is returned.
            if (cancellationToken.IsCanceled)
            {
                ShowCopyNotStartedNotification();
                return false;
            }

            return await TryRestartCopyingAsync(follower, cIdTraderAccount, equityStopLoss, cancellationToken);
        }

        private async Task<bool> TryRestartCopyingAsync(IFollower follower, ICIdTraderAccount cIdTraderAccount,
            decimal equityStopLoss, IPublicCancellationToken cancellationToken)
        {
            var restartCopyResult = await RestartCopying(follower, cIdTraderAccount, equityStopLoss, cancellationToken);

            // Exactly one notification, success or cannot-restart, is shown before the boolean is
            // returned.
            if (restartCopyResult.Succeed)
            {
                ShowCopyingSuccessfullyStartedNotification(follower);
            }
            else
            {
                ShowCopyNotStartedNotification();
            }
            
            if (!restartCopyResult.Succeed)
            {
                return false;
            }

            return true;
        }

        private void SendAddFundsAnalytics(IFollower follower, decimal amount, decimal? equity, string? analyticMethod)
        {
            var provider = follower.StrategyProvider;
            var providerDetails = provider.Details;
            // No event is sent when the caller passed no prior equity or the strategy details are
            // missing. The deposit itself is unaffected.
            if (equity == null || providerDetails == null)
            {
                return;
            }

            var analyticEvent = new StrategyAddFundsEvent(
                provider.Id,
                providerDetails.CreationUtcTime,
                providerDetails.ProviderAllTimeTwroi, 
                providerDetails.Leverage,
                providerDetails.DepositCurrency, 
                providerDetails.IsLive,
                analyticMethod,
                equity.Value, 
                amount,
                provider.Name);

            _analyticService.Track(analyticEvent);
        }
        
        private void ShowAddFundsFailedNotification(DepositInvestmentResult depositResult, decimal amount, string depositCurrency,
            IFollower follower, ICIdTraderAccount cIdTraderAccount)
        {
            var strategyProviderName = follower.GetStrategyProviderName();
            _restartCopyingNotificationFactory
                .CreateResultNotification(depositResult, strategyProviderName, cIdTraderAccount.TraderLogin, depositCurrency, amount)?
                .Show();
        }

        private async Task<RestartCopyingResult> RestartCopying(IFollower follower, ICIdTraderAccount cIdTraderAccount,
            decimal equityStopLoss, IPublicCancellationToken cancellationToken)
        {
            return await _copyingManagementService
                .RestartCopyingAsync(follower, cIdTraderAccount, equityStopLoss, cancellationToken)
                .HandleCancellationForValueTypeResult() ?? default;
        }
        
        private async Task<DepositInvestmentResult> TryAddFunds(IFollower follower, decimal amount, IPublicCancellationToken cancellationToken)
        {
            return await _followerFundsManagementService
                .AddFundsAsync(follower, amount, cancellationToken)
                .HandleCancellationForValueTypeResult() ?? DepositInvestmentResult.UnspecifiedError;
        }
        
        private void ShowCopyNotStartedNotification()
        {
            _restartCopyingNotificationFactory.CreateCannotRestartCopyingNotification().Show();
        }

        private void ShowCopyingSuccessfullyStartedNotification(IFollower follower)
        {
            _restartCopyingNotificationFactory.CreateCopyingRestartedNotification(follower).Show();
        }
    }
}
