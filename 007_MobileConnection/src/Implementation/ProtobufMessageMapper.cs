/*
 * Answers payload-type questions for protobuf messages: it resolves a numeric payload type to a
 * .NET type through a mapping fetched once at construction, and reads a message's own payload
 * type.
 */
using System;
using Core.Container;
using Core.Protobuf.Common;

namespace Mobile.Connection.Implementation
{
	[Export(typeof(IProtoMessageMapper), InstanceKind.SharedInstance)]
	public class ProtobufMessageMapper : IProtoMessageMapper
	{
		private readonly ProtobufTypesMapping _payloadTypeToType;

		public ProtobufMessageMapper(IProtoMessageTypesProvider protoMessageTypesProvider)
		{
			_payloadTypeToType = protoMessageTypesProvider.GetMapping();
		}

		public Type GetTypeByPayloadType(uint payloadType)
		{
			return _payloadTypeToType[payloadType];
		}

		public uint GetPayloadTypeForMessage(object message)
		{
			// Throws for messages that do not implement IHasPayloadType; call HasPayloadType
			// first.
			return ((IHasPayloadType) message).PayloadType;
		}

		public bool HasPayloadType(object message)
		{
			return message is IHasPayloadType;
		}

		public bool Contains(uint payloadType)
		{
			return _payloadTypeToType.ContainsPayloadType(payloadType);
		}
	}
}
