using System;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Maps the payload types every server shares: the generic error reply and the heartbeat.
    /// </summary>
    public class CommonMessagesMapModule : IProtobufTypesMapModule
    {
        public Type TryGetProtoTypeFor(uint payloadType)
        {
            switch ((ProtoPayloadType)payloadType)
            {
                case ProtoPayloadType.ErrorRes: return typeof(ProtoErrorRes);
                case ProtoPayloadType.EvtHeartbeat: return typeof(ProtoHeartbeatEvent);
                case ProtoPayloadType.PingReq: return typeof(ProtoPingReq);
                default: return null;
            }
        }
    }
}
