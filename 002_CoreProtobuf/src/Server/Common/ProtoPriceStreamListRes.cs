/*
 * Protobuf-net response that lists price streams in repeated field 2, with a payload type in field
 * 1 that defaults to PROTO_PRICE_STREAM_LIST_RES. The public Log method records only the stream
 * list.
 */
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
public class ProtoPriceStreamListRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    /// <summary>
    /// Keeps fields not declared in this contract, so they can be written back out.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_PRICE_STREAM_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_PRICE_STREAM_LIST_RES;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger.ListProperty(PriceStream, nameof(PriceStream));
    }

    /// <summary>
    /// Read-only property over a list created empty. Entries are added to it, so it is never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"priceStream")]
    public global::System.Collections.Generic.List<ProtoPriceStream> PriceStream { get; } = [];
}
