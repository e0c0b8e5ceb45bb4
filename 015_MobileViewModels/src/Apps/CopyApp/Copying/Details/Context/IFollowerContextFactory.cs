/*
 * Builds a follower context asynchronously from a follower id; the supplied token can cancel the
 * creation.
 */
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;

public interface IFollowerContextFactory
{
    Task<IFollowerContext> CreateAsync(
        long followerId,
        IPublicCancellationToken cancellationToken);
}
