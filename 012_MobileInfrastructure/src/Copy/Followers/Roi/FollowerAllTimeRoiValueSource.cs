/*
 * Holds the latest all-time ROI of one follower, fetched from the ROI service. It loads once in
 * the constructor and again on every change of the service's readiness, then stores the result and
 * calls Invalidate so listeners re-read Value. Value stays null until a load returns a number.
 * Dispose unsubscribes and cancels the instance token that every load passes to the service.
 */
using System;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Copy.Followers.Roi
{
    public class FollowerAllTimeRoiValueSource : AbstractValueSource<decimal?>, IFollowerAllTimeRoiValueSource
    {
        private readonly IFollower _follower;
        private readonly IFollowerRoiService _followerRoiService;
        private readonly IPrivateCancellationToken _privateCancellationToken;
        private decimal? _value;

        public FollowerAllTimeRoiValueSource(IFollower follower, IFollowerRoiService followerRoiService, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            ThreadAssert.IsMain();
            _follower = follower;
            _privateCancellationToken = privateCancellationTokenFactory.Create();
            _followerRoiService = followerRoiService;
            _followerRoiService.IsReadyChanged += UpdateAllTimeFollowerRoi;

            UpdateAllTimeFollowerRoi();
        }

        public override decimal? Value => _value;

        private async void UpdateAllTimeFollowerRoi()
        {
            // A change of readiness to false also runs this handler; the early return makes it do
            // nothing then.
            if (!_followerRoiService.IsReady)
            {
                return;
            }

            var allTimeRoi = await _followerRoiService.GetAllTimeRoiAsync(_follower, _privateCancellationToken.PublicToken).HandleCancellationForValueTypeResult();
            // A null result leaves the previous value in place and raises no invalidation.
            if (!allTimeRoi.HasValue)
            {
                return;
            }

            _value = allTimeRoi;
            Invalidate();
        }

        public void Dispose()
        {
            _followerRoiService.IsReadyChanged -= UpdateAllTimeFollowerRoi;
            _privateCancellationToken.Cancel();
        }
    }
}
