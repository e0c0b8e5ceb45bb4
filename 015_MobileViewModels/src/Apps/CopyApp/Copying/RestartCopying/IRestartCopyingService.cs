/*
 * Adds funds to a follower and restarts copying in one async call that returns a bool; it also
 * takes the prior equity, an analytic method name, the account and the equity stop-loss.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;

public interface IRestartCopyingService
{
    Task<bool> AddFundsAndRestartCopyingAsync(
        IFollower follower,
        decimal amountToAdd,
        string depositCurrency,
        decimal? equityBefore,
        string addFundsAnalyticMethod,
        ICIdTraderAccount cIdTraderAccount,
        decimal equityStopLoss,
        IPublicCancellationToken cancellationToken);
}
