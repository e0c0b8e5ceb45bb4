/*
 * Converts between protobuf objects, the ProtoMessage envelope and pooled byte buffers.
 * WrapInProtoMessage serializes an object into an envelope payload with its client message id and
 * payload type, SerializeProtoMessageNew turns an envelope into a rented buffer, and the two
 * deserialize methods read envelopes or payloads back, returning null on failure instead of
 * throwing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Core.Container;
using Core.Protobuf.Common;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Connection.Connection.Services;
using Mobile.Domain.Application;

namespace Mobile.Connection.Serialization
{
	[Export(typeof(IProtoMessageSerializer))]
	[Export(typeof(ProtoMessageSerializer))]
	public class ProtoMessageSerializer : IProtoMessageSerializer
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ProtoMessageSerializer");
		private readonly IBufferPoolService _bufferPoolService;
		private readonly IProtoMessageMapper _protoMessageMapper;
		private readonly Lazy<uint> _protoMessagePayloadType;

		public ProtoMessageSerializer(IProtoMessageMapper protoMessageMapper,
			IBufferPoolService bufferPoolService)
		{
			_protoMessageMapper = protoMessageMapper;
			_bufferPoolService = bufferPoolService;

			// Deferred until first use, then fixed; the lookup asks the mapper for a fresh
			// ProtoMessage's payload type, which casts it to IHasPayloadType.
			_protoMessagePayloadType = new Lazy<uint>(() =>
			{
				var protoTestMessage = new ProtoMessage();
				return _protoMessageMapper.GetPayloadTypeForMessage(protoTestMessage);
			});
		}

		public void InitializeMappings()
		{
			// Reading Value forces that lookup now, so any failure in it shows up at this call.
			var _ = _protoMessagePayloadType.Value;
		}

		public IBuffer SerializeProtoMessageNew(ProtoMessage protoMessage)
		{
			var protoMessageBufferWithoutPrefix = SerializeProtoMessageWithoutPrefix(protoMessage);

			// The message bytes are copied to the start of a buffer rented from the pool service,
			// and that buffer is what the caller gets.
			var buffer = _bufferPoolService.Rent(protoMessageBufferWithoutPrefix.Length);

			Array.Copy(protoMessageBufferWithoutPrefix, buffer.Bytes, protoMessageBufferWithoutPrefix.Length);

			return buffer;
		}

		public object DeserializeProtoObject(ProtoMessage message, Type messageType)
		{
			if (!message.ShouldSerializePayload())
			{
				// With no payload set, a default instance of the requested type stands for the
				// empty message.
				return Activator.CreateInstance(messageType);
			}

			try
			{
				using (var payload = new MemoryStream(message.Payload))
				{
					return ThreadSafeProtoSerializer.Deserialize(messageType, payload);
				}
			}
			catch (Exception ex)
			{
				_logger.Info(ex,
					CreateLogMessageService.CreateDeserializeErrorMessage(message.Payload, null, messageType));
				// Failures are logged at info level with the payload and type, and the caller gets
				// null.
				return null;
			}
		}

		public object DeserializeProtoObjectNew(byte[] message)
		{
			try
			{
				return ThreadSafeProtoSerializer.Deserialize<ProtoMessage>(message);
			}
			catch (Exception)
			{
				// Unlike the method above, failures here are dropped without logging.
				return null;
			}
		}
		
		public ProtoMessage WrapInProtoMessage(object protoObject, string cmdId, uint payloadType)
		{
			var result = new ProtoMessage();

			using (var payload = new MemoryStream())
			{
				ThreadSafeProtoSerializer.Serialize(payload, protoObject);
				result.Payload = payload.ToArray();
				result.ClientMsgId = cmdId;
				result.PayloadType = payloadType;
			}

			return result;
		}

		private byte[] SerializeProtoMessageWithoutPrefix(ProtoMessage protoMessage)
		{
			using (var stream = new MemoryStream())
			{
				ThreadSafeProtoSerializer.Serialize(stream, protoMessage);
				return stream.ToArray();
			}
		}
	}
}
