/*
 * Represents the stop-provider response, which carries nothing but its payload tag. It is
 * dispatched through IHasPayloadType and has no logging member.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
public class ProtoJMManagerStopProviderRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_STOP_PROVIDER_RES)]
    public ProtoCHPayloadType PayloadType
    {
        // Unset reads as JM_MANAGER_STOP_PROVIDER_RES, but it is written only after an explicit
        // assignment, because ShouldSerializePayloadType checks the backing field.
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_STOP_PROVIDER_RES;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
}
