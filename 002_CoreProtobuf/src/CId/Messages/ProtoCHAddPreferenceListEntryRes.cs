/*
 * Reply to an add-entry request, giving the new entry's id and its creation time as a UTC
 * timestamp. protobuf-net maps fields 1 to 3, and the debugger display summarises all three.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay($"{nameof(PayloadType)}:{{{nameof(PayloadType)}}};{nameof(PreferenceEntryId)}:{{{nameof(PreferenceEntryId)}}};{nameof(UtcCreateTimestamp)}:{{{nameof(UtcCreateTimestamp)}}}")]
[Obsolete]
public class ProtoCHAddPreferenceListEntryRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null until assigned. The getter then falls back to CH_ADD_PREFERENCE_LIST_ENTRY_RES, and the
    /// field is left out when serializing.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_ADD_PREFERENCE_LIST_ENTRY_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_ADD_PREFERENCE_LIST_ENTRY_RES);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// Fields 2 and 3 are IsRequired, so protobuf-net writes them even when they hold 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "preferenceEntryId")]
    public long PreferenceEntryId { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "utcCreateTimestamp")]
    public long UtcCreateTimestamp { get; set; }

    /// <summary>
    /// Implemented explicitly, so Log can only be called through ILoggableProtoObject. The creation
    /// time goes through TimestampProperty rather than the plain Property used for the id.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder
            .Property(PreferenceEntryId, nameof(PreferenceEntryId))
            .TimestampProperty(UtcCreateTimestamp, nameof(UtcCreateTimestamp));
    }

    /// <summary>
    /// The checked cast throws OverflowException if the enum value falls outside the uint range.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
