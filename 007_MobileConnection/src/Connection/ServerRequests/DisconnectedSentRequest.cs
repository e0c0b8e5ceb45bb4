/*
 * Server request that has already failed because no connection exists. Its Complete event fires
 * once with ConnectionError. The event is posted to the main thread rather than raised in the
 * constructor, so callers have time to subscribe. This class never raises Success, and
 * ClientMessageId is null because nothing is sent.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using JetBrains.Annotations;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.ServerRequests
{
    [Export(InstanceKind.Transient, typeof(DisconnectedSentRequest))]
    public sealed class DisconnectedSentRequest : IServerRequest
    {
        public DisconnectedSentRequest([NotNull] IMainThreadDispatcher mainThreadDispatcher)
        {
            var connectionErrorResult = new OperationResultArgs(OperationResult.ConnectionError);

            // Deferred through the dispatcher; raising Complete directly here would happen before
            // any subscriber could attach.
            mainThreadDispatcher.ExecuteAsync(() =>
            {
                Complete.Raise(connectionErrorResult);
            }, nameof(DisconnectedSentRequest) + ".Complete", DispatcherPriority.Normal, PublicCancellationToken.None);
        }

        public event Action<OperationResultArgs> Complete;
        public event Action Success;

        /// <summary>
        /// Null because no command id was ever sent for this request.
        /// </summary>
        public string ClientMessageId => null;
    }
}
