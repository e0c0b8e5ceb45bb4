/*
 * Represents a request for the provider list, with two optional filters: a broker string and a
 * strategy type. Each filter has a nullable backing field, so it is written and logged only when
 * the caller has assigned it. Dispatch reads the payload tag as a uint through IHasPayloadType.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
[global::System.Diagnostics.DebuggerDisplay("Broker:{Broker};PayloadType:{PayloadType};StrategyType:{StrategyType}")]
public class ProtoJMManagerProviderListReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_PROVIDER_LIST_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_PROVIDER_LIST_REQ;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"broker")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Broker
    {
        // Unset reads as "" rather than null. Assigning "" still marks the field as set and gets
        // it written.
        get => __pbn__Broker ?? "";
        set => __pbn__Broker = value;
    }
    public bool ShouldSerializeBroker() => __pbn__Broker != null;
    /// <summary>
    /// Resets to null rather than to default, which returns the field to the unset state.
    /// </summary>
    public void ResetBroker() => __pbn__Broker = null;
    private string? __pbn__Broker;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"strategyType")]
    [global::System.ComponentModel.DefaultValue(ProtoJMStrategyType.ONLY_STRATEGIES)]
    public ProtoJMStrategyType StrategyType
    {
        // When unset, GetValueOrDefault returns the enum's zero value, the value of
        // default(ProtoJMStrategyType). That value is what the getter yields, whatever the
        // DefaultValue attribute names.
        get => __pbn__StrategyType.GetValueOrDefault();
        set => __pbn__StrategyType = value;
    }
    public bool ShouldSerializeStrategyType() => __pbn__StrategyType != null;
    public void ResetStrategyType() => __pbn__StrategyType = default;
    private ProtoJMStrategyType? __pbn__StrategyType;

    /// <summary>
    /// Both filters are logged together with their ShouldSerialize result, so the log shows whether
    /// each was actually sent.
    /// </summary>
    void global::Core.Protobuf.Common.ILoggableProtoObject.Log(global::Core.Protobuf.Common.IProtoLogBuilder builder) => builder
        .Property(Broker, ShouldSerializeBroker(), nameof(Broker))
        .Property(StrategyType, ShouldSerializeStrategyType(), nameof(StrategyType));

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
}
