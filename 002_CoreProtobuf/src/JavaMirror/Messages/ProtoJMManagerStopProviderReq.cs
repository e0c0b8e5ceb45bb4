/*
 * Represents a request to stop one strategy provider, with the same shape as the start request: an
 * optional payload tag that defaults to JM_MANAGER_STOP_PROVIDER_REQ and a required provider id.
 * Only the tag tells the two messages apart on dispatch.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
[global::System.Diagnostics.DebuggerDisplay("PayloadType:{PayloadType};StrategyProviderId:{StrategyProviderId}")]
public class ProtoJMManagerStopProviderReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_STOP_PROVIDER_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_STOP_PROVIDER_REQ;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Required, so this is written even when 0. Only the id is logged below.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strategyProviderId")]
    public long StrategyProviderId { get; set; }

    /// <summary>
    /// No presence flag is passed, because a required id is always considered present.
    /// </summary>
    void global::Core.Protobuf.Common.ILoggableProtoObject.Log(global::Core.Protobuf.Common.IProtoLogBuilder builder) => builder
        .Property(StrategyProviderId, nameof(StrategyProviderId));

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
}
