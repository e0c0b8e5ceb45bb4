using System;

namespace Mobile.Connection
{
	/// <summary>
	/// Knows which message class a payload code names and which code a message carries.
	/// </summary>
	public interface IProtoMessageMapper
	{
		Type GetTypeByPayloadType(uint payloadType);

		uint GetPayloadTypeForMessage(object message);

		bool HasPayloadType(object message);

		bool Contains(uint payloadType);
	}
}
