/*
 * Builds a value source that tells whether the equity stop-loss must be deactivated, fed by a
 * follower provider and a source of the decimal amount.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds;

public interface IEquityStopLossDeactivationRequiredValueSourceFactory
{
    IEquityStopLossDeactivationRequiredValueSource Create(
        IRepositoryItemProvider<IFollower> followerProvider,
        IValueSource<decimal> amountValueSource);
}
