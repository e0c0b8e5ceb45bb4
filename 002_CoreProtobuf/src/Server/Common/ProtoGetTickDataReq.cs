/*
 * Request for tick data of one quote type over a time range, identified by SymbolId or by the
 * obsolete Symbol string, with an optional row cap. Each optional field keeps a nullable backing
 * value, so protobuf-net writes it only when it has been set. Type is required and starts as BID.
 * SetFrom and SetTo convert a DateTime through UnixTimeFormatHelper into the long timestamp
 * fields. Log reports each optional field together with its set flag.
 */
using System;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

using global::System;
using global::System.ComponentModel;
using global::System.Diagnostics;

/// <summary>
/// Field numbers are the wire contract: Type is tag 3 though declared last, and changing any tag
/// breaks messages exchanged with peers that use the current numbers.
/// </summary>
[ProtoContract]
[DebuggerDisplay("FromTimestamp:{FromTimestamp};MaxRows:{MaxRows};PayloadType:{PayloadType};Symbol:{Symbol};SymbolId:{SymbolId};ToTimestamp:{ToTimestamp};Type:{Type}")]
public class ProtoGetTickDataReq : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType, IRangeable
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_GET_TICKDATA_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_TICKDATA_REQ;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>Gets or sets the symbol.</summary>
    [ProtoMember(2, Name = @"symbol")]
    [DefaultValue("")]
    [ObsoleteAttribute]
    public string Symbol
    {
        // Returns an empty string when unset, but ShouldSerializeSymbol still reports false, so an
        // unset symbol is never written while an explicitly assigned empty string is.
        get => __pbn__Symbol ?? "";
        set => __pbn__Symbol = value;
    }

    public bool ShouldSerializeSymbol() => __pbn__Symbol != null;
    public void ResetSymbol() => __pbn__Symbol = null;
    private string __pbn__Symbol;

    /// <summary>Gets or sets the from timestamp.</summary>
    [ProtoMember(4, Name = @"fromTimestamp")]
    public long FromTimestamp
    {
        // Unset reads as 0. After SetFrom or a direct assignment, even of 0,
        // ShouldSerializeFromTimestamp turns true and the value goes on the wire.
        get => __pbn__FromTimestamp ?? default;
        set => __pbn__FromTimestamp = value;
    }

    public bool ShouldSerializeFromTimestamp() => __pbn__FromTimestamp != null;
    public void ResetFromTimestamp() => __pbn__FromTimestamp = null;
    private long? __pbn__FromTimestamp;

    /// <summary>Gets or sets the to timestamp.</summary>
    [ProtoMember(5, Name = @"toTimestamp")]
    public long ToTimestamp
    {
        // Same nullable pattern as FromTimestamp; nothing here checks that ToTimestamp is not
        // before FromTimestamp.
        get => __pbn__ToTimestamp ?? default;
        set => __pbn__ToTimestamp = value;
    }

    public bool ShouldSerializeToTimestamp() => __pbn__ToTimestamp != null;
    public void ResetToTimestamp() => __pbn__ToTimestamp = null;
    private long? __pbn__ToTimestamp;

    /// <summary>Gets or sets the symbol id.</summary>
    [ProtoMember(6, Name = @"symbolId")]
    public long SymbolId
    {
        // SymbolId is tag 6. A request can carry it, Symbol, both or neither, since both are
        // optional and nothing here chooses between them.
        get => __pbn__SymbolId ?? default;
        set => __pbn__SymbolId = value;
    }

    public bool ShouldSerializeSymbolId() => __pbn__SymbolId != null;
    public void ResetSymbolId() => __pbn__SymbolId = null;
    private long? __pbn__SymbolId;

    /// <summary>Gets or sets the max rows.</summary>
    [ProtoMember(7, Name = @"maxRows")]
    public int MaxRows
    {
        // Unset MaxRows reads as 0 and is not sent, while assigning 0 explicitly does send it, so
        // ResetMaxRows is the way to drop the cap from the message.
        get => __pbn__MaxRows ?? default;
        set => __pbn__MaxRows = value;
    }

    public bool ShouldSerializeMaxRows() => __pbn__MaxRows != null;
    public void ResetMaxRows() => __pbn__MaxRows = null;
    private int? __pbn__MaxRows;

    /// <summary>
    /// Passes each optional field's ShouldSerialize flag with its value, Symbol included despite
    /// its obsolete mark. Type has no flag because it is required and always holds a value, BID
    /// unless assigned.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.TimestampProperty(FromTimestamp, ShouldSerializeFromTimestamp(), nameof(FromTimestamp))
            .Property(MaxRows, ShouldSerializeMaxRows(), nameof(MaxRows))
            .Property(Symbol, ShouldSerializeSymbol(), nameof(Symbol))
            .Property(SymbolId, ShouldSerializeSymbolId(), nameof(SymbolId))
            .TimestampProperty(ToTimestamp, ShouldSerializeToTimestamp(), nameof(ToTimestamp))
            .Property(Type, nameof(Type));

    /// <summary>
    /// Numeric form of PayloadType; an unset value still yields PROTO_GET_TICKDATA_REQ through the
    /// getter fallback.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>Sets the from timestamp to the given value.</summary>
    /// <param name="value">The value to set.</param>
    public void SetFrom(global::System.DateTime value) =>
        FromTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(value);

    /// <summary>Sets the to timestamp to the given value.</summary>
    /// <param name="value">The value to set.</param>
    public void SetTo(global::System.DateTime value) =>
        ToTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(value);

    /// <summary>Gets or sets the type.</summary>
    [ProtoMember(3, Name = @"type", IsRequired = true)]
    public ProtoQuoteType Type { get; set; } = ProtoQuoteType.BID;
}
