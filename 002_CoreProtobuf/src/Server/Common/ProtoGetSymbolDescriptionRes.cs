/*
 * Response message carrying an optional ProtoSymbolDescription, with a payloadType tag that
 * defaults to the symbol-description response type.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
public class ProtoGetSymbolDescriptionRes: IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_SYMBOL_DESCRIPTION_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_SYMBOL_DESCRIPTION_RES);
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    [ProtoMember(2, Name = @"symbolDescription")]
    public ProtoSymbolDescription? SymbolDescription { get; set; }

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    /// <summary>
    /// Presence is derived from a null check, so a null description is passed with false and a set
    /// one with true.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) => 
        protoLogger.Property(SymbolDescription, SymbolDescription != null, nameof(SymbolDescription));
}
