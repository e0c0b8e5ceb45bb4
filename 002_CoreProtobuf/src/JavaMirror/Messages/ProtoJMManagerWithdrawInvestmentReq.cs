/*
 * Represents a withdraw-investment request: a follower id and an amount, both required, plus an
 * optional NewWay flag. Its fields match the deposit request except for the payload tag, which
 * defaults to JM_MANAGER_WITHDRAW_INVESTMENT_REQ. Nullable backing fields let protobuf-net write
 * NewWay only when it has been set.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
[global::System.Diagnostics.DebuggerDisplay("Amount:{Amount};NewWay:{NewWay};PayloadType:{PayloadType};StrategyFollowerId:{StrategyFollowerId}")]
public class ProtoJMManagerWithdrawInvestmentReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Creates the extension store only when createIfMissing is true, so messages without unknown
    /// fields never allocate it.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_WITHDRAW_INVESTMENT_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_WITHDRAW_INVESTMENT_REQ;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strategyFollowerId")]
    public long StrategyFollowerId { get; set; }

    /// <summary>
    /// Required, so an amount of 0 is still written explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"amount")]
    public long Amount { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"newWay")]
    public bool NewWay
    {
        // Unset reads false. After ResetNewWay, the flag is again left out of serialization.
        get => __pbn__NewWay.GetValueOrDefault();
        set => __pbn__NewWay = value;
    }
    public bool ShouldSerializeNewWay() => __pbn__NewWay != null;
    public void ResetNewWay() => __pbn__NewWay = default;
    private bool? __pbn__NewWay;

    /// <summary>
    /// NewWay is logged with its presence flag, so an absent flag is kept apart from an explicit
    /// false.
    /// </summary>
    void global::Core.Protobuf.Common.ILoggableProtoObject.Log(global::Core.Protobuf.Common.IProtoLogBuilder builder) => builder
        .Property(Amount, nameof(Amount))
        .Property(NewWay, ShouldSerializeNewWay(), nameof(NewWay))
        .Property(StrategyFollowerId, nameof(StrategyFollowerId));

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
}
