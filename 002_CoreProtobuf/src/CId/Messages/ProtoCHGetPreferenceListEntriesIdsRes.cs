/*
 * Reply holding the ids of a preference list's entries as a packed repeated long field. Value
 * exposes the same array through IProtoGetPreferencesResponse<ICollection<long>>.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHGetPreferenceListEntriesIdsRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoGetPreferencesResponse<ICollection<long>>
{
    private IExtension __pbn__extensionData;
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRIES_IDS_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRIES_IDS_RES);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// Field 2 is packed, so the ids go out as one length-delimited block. There is no initializer,
    /// so a new instance holds null until the property is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsPacked = true, Name = "preferenceEntryId")]
    public long[] PreferenceEntryId { get; set; }

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    /// <summary>
    /// Passes ListPropertyOptions.LogAll, which the entries reply does not pass for its list.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) => protoLogger.ListProperty(PreferenceEntryId, nameof(PreferenceEntryId), options: ListPropertyOptions.LogAll);

    /// <summary>
    /// Returns the same array typed as ICollection&lt;long&gt;. Arrays are fixed size, so Add or
    /// Remove through it throws NotSupportedException, and it is null whenever PreferenceEntryId
    /// is.
    /// </summary>
    public ICollection<long> Value => PreferenceEntryId;
}
