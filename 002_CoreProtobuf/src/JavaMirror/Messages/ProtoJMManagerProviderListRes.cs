/*
 * Represents the provider-list response as two independent repeated lists, one of
 * ProtoJMStrategyProvider and one of ProtoJMManagerStrategyProvider. Each list is get-only and
 * created empty, so deserialization fills the existing instance and readers never meet null.
 * Logging covers both lists, and dispatch uses the payload tag.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
[global::System.Diagnostics.DebuggerDisplay("ManagerStrategyProvider:{ManagerStrategyProvider};PayloadType:{PayloadType};StrategyProvider:{StrategyProvider}")]
public class ProtoJMManagerProviderListRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_PROVIDER_LIST_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_PROVIDER_LIST_RES;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Field 2. Each element is written as its own entry, and an empty list puts nothing on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"strategyProvider")]
    public global::System.Collections.Generic.List<ProtoJMStrategyProvider> StrategyProvider { get; } = new global::System.Collections.Generic.List<ProtoJMStrategyProvider>();

    /// <summary>
    /// Field 3, separate from StrategyProvider. A response can carry either list, both or neither.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name = @"managerStrategyProvider")]
    public global::System.Collections.Generic.List<ProtoJMManagerStrategyProvider> ManagerStrategyProvider { get; } = new global::System.Collections.Generic.List<ProtoJMManagerStrategyProvider>();

    /// <summary>
    /// Lists ManagerStrategyProvider before StrategyProvider, in the opposite order to their field
    /// numbers.
    /// </summary>
    void global::Core.Protobuf.Common.ILoggableProtoObject.Log(global::Core.Protobuf.Common.IProtoLogBuilder builder) => builder
        .ListProperty(ManagerStrategyProvider, nameof(ManagerStrategyProvider), global::Core.Protobuf.Common.ListPropertyOptions.None)
        .ListProperty(StrategyProvider, nameof(StrategyProvider), global::Core.Protobuf.Common.ListPropertyOptions.None);

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
}
