/*
 * Request for the full entries of the preference list named in field 2. PreferencesKey exposes
 * that name through IProtoGetPreferencesRequest<string>.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHGetPreferenceListEntriesReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoGetPreferencesRequest<string>
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null until set. The getter then falls back to CH_GET_PREFERENCE_LIST_ENTRIES_REQ, and
    /// ShouldSerializePayloadType skips field 1.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRIES_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_GET_PREFERENCE_LIST_ENTRIES_REQ);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// IsRequired, so field 2 is written on every serialization.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name")]
    public string Name { get; set; }

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    public void Log(IProtoLogBuilder protoLogger) => protoLogger.Property(Name, nameof(Name));

    /// <summary>
    /// Reads and writes Name directly. Without a ProtoMember attribute, it never appears on the
    /// wire as a field of its own.
    /// </summary>
    public string PreferencesKey
    {
        get => Name;
        set => Name = value;
    }
}
