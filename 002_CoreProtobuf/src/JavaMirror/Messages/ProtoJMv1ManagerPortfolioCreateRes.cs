/*
 * Response to the portfolio create request, carrying the payload type tag in field 1 and a
 * StrategyProviderId in field 2 under protobuf-net. Logging writes only the id. IHasPayloadType
 * reports the tag as a uint, defaulting to JM_V1_CREaTE_PORTFOLIO_RES when it is unset.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;

using Core.Protobuf.Common;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};StrategyProviderId:{StrategyProviderId}")]
public class ProtoJMv1ManagerPortfolioCreateRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.JM_V1_CREaTE_PORTFOLIO_RES)]
    public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.JM_V1_CREaTE_PORTFOLIO_RES); set => __pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCHPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Required, so protobuf-net writes it even when it is 0.
    /// </summary>
    [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
    public long StrategyProviderId { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        => builder.Property(StrategyProviderId, nameof(StrategyProviderId));

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
