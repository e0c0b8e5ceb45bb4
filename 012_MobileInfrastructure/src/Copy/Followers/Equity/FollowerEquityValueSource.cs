/*
 * Keeps one follower's equity as a nullable number that watchers can read and follow. The
 * constructor registers for the provider's pushed equity updates and then starts a one-off fetch.
 * Both paths end in OnEquityUpdated, which stores the number and raises Invalidated. Value stays
 * null until one of them delivers. Dispose unregisters the callback and cancels the fetch if it is
 * still pending.
 */
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Copy.Followers.Equity
{
    /// <summary>
    /// One follower's equity: asked once at creation, then kept by the provider's equity updates.
    /// </summary>
    public class FollowerEquityValueSource : AbstractValueSource<decimal?>, IFollowerEquityValueSource
    {
        private readonly IFollower _follower;
        private readonly IFollowerEquityProvider _followerEquityProvider;
        /// <summary>
        /// Owns the cancellation of the initial fetch; Dispose cancels it so an unfinished request
        /// does not outlive the source.
        /// </summary>
        private readonly IPrivateCancellationToken _privateCancellationToken;
        /// <summary>
        /// Null until the first equity arrives from either path; the fetch uses this null to tell
        /// whether a pushed update came first.
        /// </summary>
        private decimal? _value;

        public FollowerEquityValueSource(IFollower follower, IFollowerEquityProvider followerEquityProvider, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            // Construction is asserted to happen on the main thread.
            ThreadAssert.IsMain();
            _follower = follower;
            _followerEquityProvider = followerEquityProvider;
            _privateCancellationToken = privateCancellationTokenFactory.Create();
            // Registering before the fetch starts means an update sent while the request is in
            // flight is not missed.
            _followerEquityProvider.RegisterEquityUpdateCallback(_follower, OnEquityUpdated);

            LoadEquity();
        }

        public override decimal? Value => _value;

        /// <summary>
        /// async void because the constructor cannot await; the result is reported only through
        /// _value and Invalidated.
        /// </summary>
        private async void LoadEquity()
        {
            // The awaited result is nullable; a null answer leaves _value as it is.
            var equity = await _followerEquityProvider.GetFollowerEquityAsync(_follower, _privateCancellationToken.PublicToken).HandleCancellationForValueTypeResult();
            // An update that came in meanwhile is newer than this answer.
            if (equity.HasValue && !_value.HasValue)
                OnEquityUpdated(equity.Value);
        }

        private void OnEquityUpdated(decimal equity)
        {
            _value = equity;
            // Watchers such as the formatted-equity and stop-loss sources read Value again on this
            // signal.
            Invalidate();
        }

        public void Dispose()
        {
            // Passes the same follower and method group used when registering, so the provider can
            // match the callback.
            _followerEquityProvider.UnregisterEquityUpdateCallback(_follower, OnEquityUpdated);
            _privateCancellationToken.Cancel();
        }
    }
}
