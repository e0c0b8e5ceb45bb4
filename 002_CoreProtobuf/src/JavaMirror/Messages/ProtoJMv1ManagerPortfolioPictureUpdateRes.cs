/*
 * Picture update response carrying only the payload type tag and extension data, with no logging
 * hook; IHasPayloadType exposes the tag as a uint.
 */
using System.ComponentModel;
using ProtoBuf;

using Core.Protobuf.Common;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
public class ProtoJMv1ManagerPortfolioPictureUpdateRes : IExtensible, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.JM_V1_PORTFOLIO_PICTURE_UPDATE_RES)]
    public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.JM_V1_PORTFOLIO_PICTURE_UPDATE_RES); set => __pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCHPayloadType? __pbn__PayloadType;
    /// <summary>
    /// Returns the numeric value of JM_V1_PORTFOLIO_PICTURE_UPDATE_RES when the tag was never set
    /// or has been reset.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
