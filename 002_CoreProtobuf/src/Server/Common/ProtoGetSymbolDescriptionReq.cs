/*
 * Request message asking for a symbol's description by its required long SymbolId. It carries the
 * usual presence-tracked payloadType tag, which defaults to the symbol-description request type.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
public class ProtoGetSymbolDescriptionReq: IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_SYMBOL_DESCRIPTION_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_SYMBOL_DESCRIPTION_REQ);
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// Required, so protobuf-net writes SymbolId on every serialize, including 0.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"symbolId")]
    public long SymbolId { get; set; }

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    /// <summary>
    /// Declared public rather than as an explicit interface member, so it can be called straight on
    /// the class; only SymbolId is logged.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) => protoLogger.Property(SymbolId, nameof(SymbolId));
}
