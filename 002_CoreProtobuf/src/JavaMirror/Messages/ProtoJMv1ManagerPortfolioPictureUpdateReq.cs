/*
 * Request to update the picture of the portfolio named by StrategyProviderId, serialized by
 * protobuf-net as a tag, an id and an optional image. The image uses null for absent, so omitting
 * it differs from sending an empty array. The log call forwards that presence flag along with the
 * bytes.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;

using Core.Protobuf.Common;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};PortfolioImage:{PortfolioImage};StrategyProviderId:{StrategyProviderId}")]
public class ProtoJMv1ManagerPortfolioPictureUpdateReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.JM_V1_PORTFOLIO_PICTURE_UPDATE_REQ)]
    public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.JM_V1_PORTFOLIO_PICTURE_UPDATE_REQ); set => __pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCHPayloadType? __pbn__PayloadType;

    [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
    public long StrategyProviderId { get; set; }
    [ProtoMember(3, Name = "portfolioImage")]
    public byte[] PortfolioImage { get => __pbn__PortfolioImage; set => __pbn__PortfolioImage = value; }
    public bool ShouldSerializePortfolioImage() => __pbn__PortfolioImage is not null;
    public void ResetPortfolioImage() => __pbn__PortfolioImage = null;
    private byte[] __pbn__PortfolioImage;

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        => builder
            .Property(PortfolioImage, ShouldSerializePortfolioImage(), nameof(PortfolioImage))
            .Property(StrategyProviderId, nameof(StrategyProviderId));

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
