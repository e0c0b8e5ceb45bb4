/*
 * Request to delete the portfolio identified by the StrategyProviderId in field 2, serialized by
 * protobuf-net alongside the payload type tag in field 1. Only the id reaches the log builder, and
 * IHasPayloadType turns the tag into a uint for code that reads it as a number.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;

using Core.Protobuf.Common;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};StrategyProviderId:{StrategyProviderId}")]
public class ProtoJMv1ManagerPortfolioDeleteReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.JM_V1_PORTFOLIO_DELETE_REQ)]
    public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.JM_V1_PORTFOLIO_DELETE_REQ); set => __pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCHPayloadType? __pbn__PayloadType;

    [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
    public long StrategyProviderId { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        => builder.Property(StrategyProviderId, nameof(StrategyProviderId));

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
