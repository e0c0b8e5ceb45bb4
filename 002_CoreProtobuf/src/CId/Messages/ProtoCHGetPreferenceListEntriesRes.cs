/*
 * Reply carrying the full entries of a preference list as repeated field 2. Value returns that
 * same list through IProtoGetPreferencesResponse.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using Core.Protobuf.JavaMirror.Messages;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHGetPreferenceListEntriesRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoGetPreferencesResponse<ICollection<ProtoCHPreferenceListEntry>>
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null means unset: the getter reports CH_GET_PREFERENCE_LIST_ENTRIES_RES and field 1 is not
    /// written.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRIES_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRIES_RES);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// Get-only and created empty, so it is never null. protobuf-net appends each decoded entry to
    /// this instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = "preferenceEntry")]
    public List<ProtoCHPreferenceListEntry> PreferenceEntry { get; } = new();

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    /// <summary>
    /// The same list object as PreferenceEntry, not a copy, so additions made through Value appear
    /// in the message.
    /// </summary>
    public ICollection<ProtoCHPreferenceListEntry> Value => PreferenceEntry;

    public void Log(IProtoLogBuilder protoLogger) => protoLogger.ListProperty(PreferenceEntry, nameof(PreferenceEntry));
}
