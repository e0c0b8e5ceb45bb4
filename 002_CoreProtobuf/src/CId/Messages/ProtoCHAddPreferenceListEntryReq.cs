/*
 * Request to add an entry to a named preference list, carrying the list name and the entry value
 * and mapped to protobuf by protobuf-net. It also exposes a numeric payload type and a log hook.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHAddPreferenceListEntryReq : IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoStorePreferenceRequest
{
    /// <summary>
    /// Holds any fields protobuf-net reads that this contract does not declare; GetExtensionObject
    /// creates this storage on demand.
    /// </summary>
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Null means unset: the getter then reports CH_ADD_PREFERENCE_LIST_ENTRY_REQ, and
    /// ShouldSerializePayloadType keeps field 1 off the wire.
    /// </summary>
    private ProtoCHPayloadType? __pbn__PayloadType;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_ADD_PREFERENCE_LIST_ENTRY_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_ADD_PREFERENCE_LIST_ENTRY_REQ);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name")]
    public string Name { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "value")]
    public string Value { get; set; }

    /// <summary>
    /// The cast is checked, so an enum value that does not fit in uint throws OverflowException
    /// instead of wrapping.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger
            .Property(Name, nameof(Name))
            .StringProperty(Value, nameof(Value), 150);
    }
}
