/*
 * Describes one symbol split as a protobuf-net message: when it happened, the split ratio as a
 * from and to pair, and a past effective multiplier as a second pair. All five fields are required
 * longs with no nullable backing, so each one is written even when it is 0. It also writes itself
 * to a log builder.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[System.Diagnostics.DebuggerDisplay("PastEffectiveMultiplierFrom:{PastEffectiveMultiplierFrom};PastEffectiveMultiplierTo:{PastEffectiveMultiplierTo};SplitFrom:{SplitFrom};SplitTo:{SplitTo};Timestamp:{Timestamp}")]
public class ProtoCSv1SymbolSplitHistory : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// This is a plain long on the wire; only the log treats it as a timestamp.
    /// </summary>
    [ProtoMember(1, Name = @"timestamp", IsRequired = true)]
    public long Timestamp { get; set; }

    [ProtoMember(2, Name = @"splitFrom", IsRequired = true)]
    public long SplitFrom { get; set; }

    [ProtoMember(3, Name = @"splitTo", IsRequired = true)]
    public long SplitTo { get; set; }

    [ProtoMember(4, Name = @"pastEffectiveMultiplierFrom", IsRequired = true)]
    public long PastEffectiveMultiplierFrom { get; set; }

    [ProtoMember(5, Name = @"pastEffectiveMultiplierTo", IsRequired = true)]
    public long PastEffectiveMultiplierTo { get; set; }

    /// <summary>
    /// Entries go in name order rather than field order, and Timestamp is the only field passed
    /// through TimestampProperty.
    /// </summary>
    void Core.Protobuf.Common.ILoggableProtoObject.Log( Core.Protobuf.Common.IProtoLogBuilder builder )
        => builder
           .Property( PastEffectiveMultiplierFrom, nameof(PastEffectiveMultiplierFrom) )
           .Property( PastEffectiveMultiplierTo, nameof(PastEffectiveMultiplierTo) )
           .Property( SplitFrom, nameof(SplitFrom) )
           .Property( SplitTo, nameof(SplitTo) )
           .TimestampProperty( Timestamp, nameof(Timestamp) );
}
