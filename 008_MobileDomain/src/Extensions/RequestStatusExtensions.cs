/*
 * Returns a task that waits until the copy request status reader reports FollowersRequestsAllowed.
 * The wait is cancelled through the system token taken from the given public token.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Copy;

namespace Mobile.Domain.Extensions
{
    public static class RequestStatusExtensions
    {
		public static Task FollowersRequestsAllowedAsync(this ICopyAvailableRequestsStatusReader statusReader, IPublicCancellationToken publicCancellationToken)
		{
	        return AsyncRequestStatusSubscription.WaitForStatus(
                statusReader,
				AvailableStatus.FollowersRequestsAllowed,
                publicCancellationToken.SystemThreadingToken);
		}
    }
}
