/*
 * Reply carrying one preference list entry as required field 2. Value returns it through
 * IProtoGetPreferencesResponse.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using Core.Protobuf.JavaMirror.Messages;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHGetPreferenceListEntryRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoGetPreferencesResponse<ProtoCHPreferenceListEntry>
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null means unset: the getter falls back to CH_GET_PREFERENCE_LIST_ENTRY_RES and
    /// ShouldSerializePayloadType omits field 1.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRY_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRY_RES);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// There is no initializer, so a new instance holds null here until the entry is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "preferenceEntry")]
    public ProtoCHPreferenceListEntry PreferenceEntry { get; set; }

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    public void Log(IProtoLogBuilder protoLogger) => protoLogger.Property(PreferenceEntry, nameof(PreferenceEntry));

    /// <summary>
    /// Returns the same entry object held by PreferenceEntry.
    /// </summary>
    public ProtoCHPreferenceListEntry Value => PreferenceEntry;
}
