/*
 * Holds one symbol's statistics as a protobuf-net message: an optional symbol id and name, plus a
 * required nested period stats message. Nullable backing fields let the serializer skip an unset
 * id or name while reading them still returns 0 or "". It is carried in the SymbolStats list of
 * ProtoSocialHistTraderStats.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[System.Diagnostics.DebuggerDisplay("PeriodStats:{PeriodStats};SymbolId:{SymbolId};SymbolName:{SymbolName}")]
public class ProtoSocialHistSymbolStats : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private long? __pbn__SymbolId;
    [ProtoMember( 1, IsRequired = false, Name = @"symbolId", DataFormat = DataFormat.TwosComplement )]
    public long SymbolId
    {
        // Reads 0 while unset, and it is not written then, so an id set to 0 and a missing id
        // differ on the wire.
        get => __pbn__SymbolId ?? 0L;
        set => __pbn__SymbolId = value;
    }
    public bool ShouldSerializeSymbolId() => __pbn__SymbolId != null;
    public void ResetSymbolId() => __pbn__SymbolId = default(long?);

    private string? __pbn__SymbolName;
    [ProtoMember(2, IsRequired = false, Name = @"symbolName", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string SymbolName
    {
        // Unset reads as ""; ShouldSerializeSymbolName keeps it off the wire until assigned.
        get => __pbn__SymbolName ?? "";
        set => __pbn__SymbolName = value;
    }
    public bool ShouldSerializeSymbolName() => __pbn__SymbolName != null;
    public void ResetSymbolName() => __pbn__SymbolName = default(string?);

    /// <summary>
    /// null! only silences the nullable warning, so a new instance holds null here until a stats
    /// message is assigned.
    /// </summary>
    [ProtoMember(3, Name = @"periodStats", IsRequired = true)]
    public ProtoSocialHistPeriodStats PeriodStats { get; set; } = null!;

    /// <summary>
    /// The id and name pass their set flags; the nested message is handed to Property whole.
    /// </summary>
    void Core.Protobuf.Common.ILoggableProtoObject.Log( Core.Protobuf.Common.IProtoLogBuilder builder )
        => builder
           .Property( PeriodStats, nameof(PeriodStats) )
           .Property( SymbolId, ShouldSerializeSymbolId(), nameof(SymbolId) )
           .Property( SymbolName, ShouldSerializeSymbolName(), nameof(SymbolName) );
}
