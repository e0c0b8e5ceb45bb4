/*
 * Defines a protobuf-net contract for one preference entry with four fields, logs them through the
 * project's log builder, and keeps any fields the contract does not declare in protobuf-net's
 * extension storage.
 */
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.JavaMirror.Messages;

#region Preferences

[ProtoContract]
[DebuggerDisplay("EntryId:{EntryId};Name:{Name};UtcCreateTimestamp:{UtcCreateTimestamp};Value:{Value}")]
public class ProtoCHPreferenceListEntry : IExtensible, ILoggableProtoObject
{
    private IExtension? __pbn__extensionData;

    [ProtoMember(1, IsRequired = true, Name = "entryId")]
    public long EntryId { get; set; }

    [ProtoMember(2, IsRequired = true, Name = "name")]
    public string Name { get; set; } = default!;

    [ProtoMember(3, IsRequired = true, Name = "value")]
    public string? Value { get; set; }

    [ProtoMember(4, IsRequired = true, Name = "utcCreateTimestamp")]
    public long UtcCreateTimestamp { get; set; }

    /// <summary>
    /// The timestamp goes through TimestampProperty rather than Property, and it is logged before
    /// Value, which is not the field-number order.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder
            .Property(EntryId, nameof(EntryId))
            .Property(Name, nameof(Name))
            .TimestampProperty(UtcCreateTimestamp, nameof(UtcCreateTimestamp))
            .Property(Value, nameof(Value));
    }

    IExtension? IExtensible.GetExtensionObject(bool createIfMissing)
    {
        // The extension store is created only when createIfMissing is true and is written back
        // through the ref field.
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}

#endregion
