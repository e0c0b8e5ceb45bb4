/*
 * Sealed protobuf-net response that lists currencies in repeated field 2, with a payload type in
 * field 1 that defaults to PROTO_CURRENCY_LIST_RES. Its public Log records the currency list.
 */
using System.Collections.Generic;
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
public sealed class ProtoCurrencyListRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CURRENCY_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CURRENCY_LIST_RES;
        set => __pbn__PayloadType = value;
    }
    /// <summary>
    /// Null means the value was never assigned, and the getter then supplies the default instead of
    /// exposing null.
    /// </summary>
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    public void Log(IProtoLogBuilder protoLogger)
    {
        // Passes ListPropertyOptions.LogAll, which the sibling list responses here do not; they
        // use the overload without options.
        protoLogger.ListProperty(Currency, nameof(Currency), ListPropertyOptions.LogAll);
    }

    [global::ProtoBuf.ProtoMember(2, Name = @"currency")]
    public global::System.Collections.Generic.List<ProtoCurrency> Currency { get; } = [];

}
