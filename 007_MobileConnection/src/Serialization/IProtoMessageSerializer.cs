/*
 * Wraps proto objects in ProtoMessage envelopes that carry a command id and a payload type, and
 * serializes envelopes into an IBuffer. It deserializes either from an envelope with a known type
 * or from raw bytes alone.
 */
using System;
using Core.Protobuf.Common;
using Mobile.Connection.Connection.Services;

namespace Mobile.Connection.Serialization
{
	public interface IProtoMessageSerializer
	{
		void InitializeMappings();

		IBuffer SerializeProtoMessageNew(ProtoMessage protoMessage);

		object DeserializeProtoObject(ProtoMessage message, Type messageType);

		object DeserializeProtoObjectNew(byte[] message);

		ProtoMessage WrapInProtoMessage(object protoObject, string cmdId, uint payloadType);
	}
}
