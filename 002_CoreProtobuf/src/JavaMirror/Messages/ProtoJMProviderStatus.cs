/*
 * Provider running states numbered 1 and 2; no member is zero.
 */
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    public enum ProtoJMProviderStatus
    {
        PROVIDER_STARTED = 1,
        PROVIDER_STOPPED = 2,
    }
}
