/*
 * Tracks one command sent to the server until its outcome is known. The constructor subscribes to
 * the final inbound handler for responses and disconnects. A response whose CmdId matches ends the
 * request with Complete, plus Success when it is not an error response. A disconnect ends it with
 * ConnectionError. After the outcome, the request unsubscribes from both sources, so it reports at
 * most once per matching response or disconnect. Callers must subscribe before the outcome,
 * because adding handlers afterwards throws.
 */
using System;
using JetBrains.Annotations;
using Mobile.Domain.Connection;
using Mobile.Connection.Handlers.Inbound;
using Mobile.Connection.Connection.Channel.Messages;
using Core.Protobuf.Common;
using Core.Tools.Extensions;

namespace Mobile.Connection.Connection.ServerRequests
{
    public sealed class ServerRequest : IServerRequest
    {
        [NotNull] private readonly IFinalInboundHandler _finalInboundHandler;
        [NotNull] private readonly IProtoErrorCodeTranslator _protoErrorCodeTranslator;

        private event Action<OperationResultArgs> _complete;
        private event Action _success;

        /// <summary>
        /// Set just before an outcome is raised. From then on, subscribing to Complete or Success
        /// throws, including from inside a Complete handler.
        /// </summary>
        private bool _isExecuted;

        public ServerRequest([NotNull] string cmdId,
                             [NotNull] IFinalInboundHandler finalInboundHandler,
                             [NotNull] IProtoErrorCodeTranslator protoErrorCodeTranslator)
        {
            ClientMessageId = cmdId;
            _finalInboundHandler = finalInboundHandler;
            _protoErrorCodeTranslator = protoErrorCodeTranslator;
            // Subscribing in the constructor means a response can be caught as soon as the request
            // object exists.
            _finalInboundHandler.On<ReceivedResponseOrEventPipelineMessage>().Received += OnFinalInboundStreamHandlerMessageReceived;
            _finalInboundHandler.On<DisconnectedMessage>().Received += OnDisconnectedMessageReceived;
        }

        public event Action<OperationResultArgs> Complete
        {
            add
            {
                // A late subscriber gets an exception rather than silently waiting for an event
                // that has already fired.
                if (_isExecuted)
                    throw new InvalidOperationException("ServerRequest is already executed");
                _complete += value;
            }
            remove { _complete -= value; }
        }

        public event Action Success
        {
            add
            {
                if (_isExecuted)
                    throw new InvalidOperationException("ServerRequest is already executed");
                _success += value;
            }
            remove { _success -= value; }
        }

        public string ClientMessageId { get; }

        private void OnDisconnectedMessageReceived([NotNull] DisconnectedMessage pipelineClosedMessage)
        {
            _isExecuted = true;
            var errorResult = new OperationResultArgs(OperationResult.ConnectionError);
            // Disconnect ends every pending request, whatever its command id.
            _complete.Raise(errorResult);
            Dispose();
        }

        private void OnFinalInboundStreamHandlerMessageReceived([NotNull] ReceivedResponseOrEventPipelineMessage orEventPipelineMessage)
        {
            // Responses and events for other commands are ignored, and the request stays
            // subscribed.
            if (orEventPipelineMessage.CmdId != ClientMessageId)
                return;

            // The outcome is an error or a success depending on whether the payload implements
            // IErrorResponse.
            if (orEventPipelineMessage.ResponseOrEvent is IErrorResponse errorResponse)
            {
                HandleError(orEventPipelineMessage, errorResponse);
            }
            else
            {
                HandleSuccess(orEventPipelineMessage);
            }

            Dispose();
        }

        private void HandleSuccess([NotNull] ReceivedResponseOrEventPipelineMessage orEventPipelineMessage)
        {
            _isExecuted = true;
            var successResult = new OperationResultArgs(OperationResult.Success, orEventPipelineMessage.ResponseOrEvent);
            // Complete is raised before Success, and both receive the same response payload
            // through Complete's args.
            _complete.Raise(successResult);
            _success.Raise();
        }

        private void HandleError([NotNull] ReceivedResponseOrEventPipelineMessage orEventPipelineMessage,
                                 [NotNull] IErrorResponse errorResponse)
        {
            _isExecuted = true;
            // The server's string code is mapped, e.g. an invalid-session code becomes
            // InvalidSession, and anything unrecognised becomes UnknownError; Success is not
            // raised.
            var channelError = _protoErrorCodeTranslator.Translate(errorResponse.ErrorCode);
            var errorResult = new OperationResultArgs(channelError, orEventPipelineMessage.ResponseOrEvent);
            _complete.Raise(errorResult);
        }

        private void Dispose()
        {
            // Removes both subscriptions so this request no longer reacts to later responses or
            // disconnects.
            _finalInboundHandler
                .On<ReceivedResponseOrEventPipelineMessage>().Received -= OnFinalInboundStreamHandlerMessageReceived;
            _finalInboundHandler.On<DisconnectedMessage>().Received -= OnDisconnectedMessageReceived;
        }
    }
}
