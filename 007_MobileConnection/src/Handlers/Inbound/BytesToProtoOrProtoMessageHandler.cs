/*
 * Turns raw received bytes into typed inbound messages and resets its frame buffer when the
 * connection drops. Each ReceivedBytesMessage is deserialized. If the result is a ProtoMessage
 * envelope, the mapper finds the concrete type from its PayloadType and the payload is
 * deserialized again into that type; any other object is passed on as it is. The typed
 * ReceivedResponseOrEventPipelineMessage goes inbound before the original bytes message, which is
 * always forwarded afterwards, as are disconnect and all other messages.
 */
using System;
using System.Linq;
using Mobile.Domain.Application.Configuration;
using Core.Protobuf.Common;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Network;
using Mobile.Connection.Connection.Pipelines;
using Mobile.Connection.Serialization;

namespace Mobile.Connection.Handlers.Inbound
{
    internal class BytesToProtoOrProtoMessageHandler : IBytesToProtoOrProtoMessageHandler
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IConnectionBuffer _connectionBuffer;
        private readonly ILogger _logger;
        private readonly IProtoMessageMapper _protoMessageMapper;
        private readonly IProtoMessageSerializer _protoMessageSerializer;
        /// <summary>
        /// When true, a failure while deserializing an envelope's payload is rethrown instead of
        /// logged; test-tool builds rethrow regardless of this flag.
        /// </summary>
        private readonly bool _shouldThrow;
        public BytesToProtoOrProtoMessageHandler(bool shouldThrow, IConnectionBufferFactory connectionBufferFactory, IProtoMessageSerializer protoMessageSerializer, IProtoMessageMapper protoMessageMapper, IBuildConfiguration buildConfiguration, ILogger logger)
        {
            _shouldThrow = shouldThrow;
            _protoMessageSerializer = protoMessageSerializer;
            _protoMessageMapper = protoMessageMapper;
            _buildConfiguration = buildConfiguration;
            _logger = logger;

            // One buffer per handler instance; it is appended to on each bytes message and reset
            // on each DisconnectedMessage.
            _connectionBuffer = connectionBufferFactory.CreateConnectionBufferForNewFrameProtocol();
        }

        public void HandleInboundStream(IInboundHandlerContext context, IInboundPipelineMessage message)
        {
            switch (message)
            {
                case ReceivedBytesMessage receivedBytesMessage:
                {
                    // The typed message, if any, is sent first, so later handlers see it before
                    // the raw bytes message forwarded on the next line.
                    HandleReceivedBytesMessage(context, receivedBytesMessage);
                    context.SendInboundStream(message);
                    break;
                }
                case DisconnectedMessage:
                    HandleDisconnectedMessage();
                    context.SendInboundStream(message);
                    break;
                default:
                    context.SendInboundStream(message);
                    break;
            }
        }

        private void HandleDisconnectedMessage()
        {
            _connectionBuffer.Reset();
        }

        private void HandleReceivedBytesMessage(IPipelineHandlerContext context, ReceivedBytesMessage receivedBytesMessage)
        {
            _connectionBuffer.Append(receivedBytesMessage.Buffer);

            // Only the first Length bytes of the backing array are taken, so any bytes past Length
            // in that array never reach the serializer.
            var msg = new ArraySegment<byte>(receivedBytesMessage.Buffer.Bytes, 0, receivedBytesMessage.Buffer.Length);
            var bytes = msg.ToArray();
            var protoObject = _protoMessageSerializer.DeserializeProtoObjectNew(bytes);
            // A null result drops the message with a warning; the caller still forwards the raw
            // bytes message afterwards.
            if (protoObject == null)
            {
                _logger.Warn("Deserialization failed. Message will be skipped");
                return;
            }

            var message = CreatePipelineMessage(protoObject);
            if (message != null)
            {
                context.SendInboundStream(message);
            }
        }

        private ReceivedResponseOrEventPipelineMessage? CreatePipelineMessage(object protoObject)
        {
            // An envelope is unwrapped by payload type; any other object is wrapped directly with
            // no command id.
            if (protoObject is ProtoMessage message)
            {
                return DeserializeContentAndCreatePipelineMessage(message);
            }

            return new ReceivedResponseOrEventPipelineMessage(protoObject);
        }

        private ReceivedResponseOrEventPipelineMessage? DeserializeContentAndCreatePipelineMessage(ProtoMessage message)
        {
            // Unknown payload types are logged at info level and dropped, with no exception even
            // when _shouldThrow is set.
            if (!_protoMessageMapper.Contains(message.PayloadType))
            {
                _logger.Info("Message with class id {0} is not recognized.", message.PayloadType);
                return null;
            }

            try
            {
                var protoObjectType = _protoMessageMapper.GetTypeByPayloadType(message.PayloadType);
                var protoObject = _protoMessageSerializer.DeserializeProtoObject(message, protoObjectType);
                if (protoObject == null)
                {
                    _logger.Warn("Deserialization failed. Message will be skipped");
                    return null;
                }
                // An empty client message id becomes null, so downstream code sees either null or
                // a non-empty id.
                var cmdId = string.IsNullOrEmpty(message.ClientMsgId) ? null : message.ClientMsgId;
                return new ReceivedResponseOrEventPipelineMessage(protoObject, cmdId);
            }
            catch (Exception ex)
            {
                // Exceptions from the type lookup or payload deserialization are rethrown wrapped
                // when _shouldThrow is set or test tools are shown; otherwise the message is
                // skipped with a warning.
                if (_shouldThrow || _buildConfiguration.ShowTestTools)
                {
                    throw new Exception("Deserialization failed", ex);
                }

                _logger.Warn(ex, "Internal data of ProtoMessage can not be deserialized. This message will be skipped");
                return null;
            }
        }
    }
}
