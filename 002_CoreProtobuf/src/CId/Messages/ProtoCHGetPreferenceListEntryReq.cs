/*
 * Request for a single preference list entry, chosen by its id in field 2. PreferencesKey exposes
 * that id through IProtoGetPreferencesRequest<long>.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHGetPreferenceListEntryReq : IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoGetPreferencesRequest<long>
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null until assigned. PayloadType then reads CH_GET_PREFERENCE_LIST_ENTRY_REQ and stays off
    /// the wire.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRY_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRY_REQ);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// IsRequired, so the id is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "preferenceEntryId")]
    public long PreferenceEntryId { get; set; }

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger.Property(PreferenceEntryId, nameof(PreferenceEntryId));
    }

    /// <summary>
    /// Alias of PreferenceEntryId. It carries no ProtoMember, so it adds no field on the wire.
    /// </summary>
    public long PreferencesKey
    {
        get => PreferenceEntryId;
        set => PreferenceEntryId = value;
    }
}
