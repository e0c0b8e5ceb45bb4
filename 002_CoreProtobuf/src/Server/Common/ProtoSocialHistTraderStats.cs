/*
 * Groups per-symbol statistics under one trader id as a protobuf-net message. The symbol list is a
 * repeated field of ProtoSocialHistSymbolStats, and the log method writes the list with the id.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[System.Diagnostics.DebuggerDisplay("SymbolStats:{SymbolStats};TraderId:{TraderId}")]
public class ProtoSocialHistTraderStats : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"traderId", IsRequired = true)]
    public long TraderId { get; set; }

    void Core.Protobuf.Common.ILoggableProtoObject.Log( IProtoLogBuilder builder )
        => builder
           .ListProperty( SymbolStats, nameof(SymbolStats), ListPropertyOptions.None )
           .Property( TraderId, nameof(TraderId) );

    /// <summary>
    /// The list is getter-only and created up front; protobuf-net adds read items to it, and an
    /// empty list writes no entries.
    /// </summary>
    [ProtoMember(2, Name = @"symbolStats")]
    public List<ProtoSocialHistSymbolStats> SymbolStats { get; } = new();
}
