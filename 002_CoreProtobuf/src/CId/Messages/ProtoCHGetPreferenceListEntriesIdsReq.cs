/*
 * Request for the entry ids of the preference list named in field 2. PreferencesKey exposes that
 * name through IProtoGetPreferencesRequest<string>.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHGetPreferenceListEntriesIdsReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoGetPreferencesRequest<string>
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null means unset: PayloadType then reads CH_GET_PREFERENCE_LIST_ENTRIES_IDS_REQ and is left
    /// off the wire.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRIES_IDS_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRIES_IDS_REQ);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// IsRequired, so the name is always written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name")]
    public string Name { get; set; }

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    public void Log(IProtoLogBuilder protoLogger) => protoLogger.Property(Name, nameof(Name));

    /// <summary>
    /// Alias of Name. It has no ProtoMember, so it is not serialized as a field of its own, and
    /// writing it changes Name.
    /// </summary>
    public string PreferencesKey
    {
        get => Name;
        set => Name = value;
    }
}
