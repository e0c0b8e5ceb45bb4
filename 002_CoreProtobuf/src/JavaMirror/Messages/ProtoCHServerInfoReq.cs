/*
 * Defines a protobuf-net server info request whose only field is its optional payload type. It has
 * no ILoggableProtoObject implementation, so it writes nothing to a log builder.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
public class ProtoCHServerInfoReq : ProtoBuf.IExtensible, IHasPayloadType
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    private ProtoCHPayloadType? __pbn__PayloadType;
    [ProtoMember( 1, IsRequired = false, Name = @"payloadType", DataFormat = DataFormat.TwosComplement )]
    [DefaultValue( ProtoCHPayloadType.CH_SERVER_INFO_REQ )]
    public ProtoCHPayloadType PayloadType
    {
        // Falls back to CH_SERVER_INFO_REQ while unset; the field is written only after an
        // explicit assignment.
        get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_SERVER_INFO_REQ;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCHPayloadType?);

    /// <summary>
    /// checked turns a negative enum value into an OverflowException.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
