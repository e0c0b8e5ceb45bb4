/*
 * Loads the followers on request and turns server follower push events into created, deleted and
 * updated events. Readiness requires a ready translator and a copy request status of Enabled or
 * OnlyCopyTrading. It is recomputed whenever either input changes, and while not ready both
 * loading and push handling do nothing. Push events are translated with an instance token that
 * Dispose cancels, and Dispose also detaches both change handlers and the server callback.
 */
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Extensions;
using Mobile.Infrastructure.Translators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.Followers
{
    [Export(typeof(IFollowersLoadingService))]
    public class FollowersLoadingService : ReadyStatusProviderBase, IFollowersLoadingService
    {
        private readonly ICopyAvailableRequestsStatusReader _availableRequestsStatusReader;
        private readonly ICIdCommunicator _cIdCommunicator;
        /// <summary>
        /// Disposing this handle unregisters the follower event callback from the communicator.
        /// </summary>
        private readonly IDisposable _followerEventSubscription;
        /// <summary>
        /// Push events have no caller token, so their translations use this token, which Dispose
        /// cancels.
        /// </summary>
        private readonly CancellationToken _instanceCancellationToken;
        private readonly CancellationTokenSource _instanceCancellationTokenSource;
        private readonly IFollowerMultiTranslator _translator;
        
        public FollowersLoadingService(
            IFollowerMultiTranslator translator, 
            ICIdCommunicator cIdCommunicator,
            ICopyAvailableRequestsStatusReader availableRequestsStatusReader) 
            : base(ThreadKind.Main)
        {
            _translator = translator;
            _cIdCommunicator = cIdCommunicator;
            _availableRequestsStatusReader = availableRequestsStatusReader;

            _translator.IsReadyChanged += UpdateIsReady;
            _availableRequestsStatusReader.StatusChanged += UpdateIsReady;
            _followerEventSubscription = _cIdCommunicator.RegisterCallback<ProtoJMFollowerEvent>(ProcessProtoJMFollowerEventIfPossible);

            _instanceCancellationTokenSource = new CancellationTokenSource();
            _instanceCancellationToken = _instanceCancellationTokenSource.Token;

            // Sets the initial state, because the change events only report later changes.
            UpdateIsReady();
        }

        public async Task<IEnumerable<IFollower>?> LoadFollowers(IPublicCancellationToken cancellationToken)
        {
            if (IsReady is false)
            {
                // A null result means the service is unavailable; it is not an empty follower
                // list.
                return null;
            }

            var request = new ProtoJMFollowerListReq();
            var reqResult = await _cIdCommunicator.SendRequestAsTask<ProtoJMFollowerListRes>(request, cancellationToken).HandleCancellation();

            // A null result from the cancellation handling and a failed response both end as null,
            // the same as the not-ready case.
            if (reqResult is null || !reqResult.Succeed)
            {
                return null;
            }
            
            // Translation uses the caller's underlying token, not the instance token.
            return await _translator.ToDomainAsync(reqResult.Response.Follower, cancellationToken.SystemThreadingToken);
        }

        public event Action<IFollower>? FollowerCreated;
        public event Action<long>? FollowerDeleted;
        public event Action<IFollower>? FollowerUpdated;

        private void UpdateIsReady()
        {
            IsReady = _translator.IsReady &&
                      (_availableRequestsStatusReader.Status == AvailableStatus.Enabled
                       || _availableRequestsStatusReader.Status == AvailableStatus.OnlyCopyTrading);
        }

        /// <summary>
        /// The callback signature returns nothing, so this handler is async void and the awaited
        /// translations finish after it returns. The cmdId argument is not used.
        /// </summary>
        private async void ProcessProtoJMFollowerEventIfPossible(ProtoJMFollowerEvent protoJMFollowerEvent, string cmdId)
        {
            if (IsReady is false)
            {
                return;
            }

            switch (protoJMFollowerEvent.Action)
            {
                case ProtoCHStrategyFollowerUpdateAction.ADDED:
                    await TryRaiseFollowerCreatedEvent(protoJMFollowerEvent);
                    break;
                
                case ProtoCHStrategyFollowerUpdateAction.REMOVED:
                    RaiseFollowerDeletedEvent(protoJMFollowerEvent);
                    break;
                
                case ProtoCHStrategyFollowerUpdateAction.UPDATED:
                    await TryRaiseFollowerUpdatedEvent(protoJMFollowerEvent);
                    break;
                
                default:
                    // Any action outside the three known ones throws here.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private async Task TryRaiseFollowerCreatedEvent(ProtoJMFollowerEvent protoJMFollowerEvent)
        {
            // The single light follower is wrapped as a one-element array because the translator
            // works on collections. A null result, such as after Dispose cancels the instance
            // token, ends silently.
            var followers = await _translator
                .ToDomainAsync(protoJMFollowerEvent.LightFollower.AsArray(), _instanceCancellationToken)
                .HandleCancellationForNullable();

            if (followers == null)
            {
                return;
            }

            if (FollowerCreated == null)
            {
                return;
            }

            // Single throws unless the translator returned exactly one follower for the one input.
            FollowerCreated.Raise(followers.Single());
        }
        
        private void RaiseFollowerDeletedEvent(ProtoJMFollowerEvent protoJMFollowerEvent)
        {
            // Deletion needs no translation, because only the strategy follower id is raised, so
            // this path runs synchronously.
            var deletedFollowerId = protoJMFollowerEvent.LightFollower.StrategyFollowerId;

            if (FollowerDeleted == null)
            {
                return;
            }

            FollowerDeleted.Raise(deletedFollowerId);
        }
        
        private async Task TryRaiseFollowerUpdatedEvent(ProtoJMFollowerEvent protoJMFollowerEvent)
        {
            var followers = await _translator
                .ToDomainAsync(protoJMFollowerEvent.LightFollower.AsArray(), _instanceCancellationToken)
                .HandleCancellationForNullable();

            if (followers == null)
            {
                return;
            }

            if (FollowerUpdated == null)
            {
                return;
            }

            FollowerUpdated.Raise(followers.Single());
        }

        public void Dispose()
        {
            _translator.IsReadyChanged -= UpdateIsReady;
            _availableRequestsStatusReader.StatusChanged -= UpdateIsReady;
            _followerEventSubscription.Dispose();

            // Cancels any push-event translations still in flight, so they end without raising
            // events.
            _instanceCancellationTokenSource.CancelAndDispose();
        }
    }
}
