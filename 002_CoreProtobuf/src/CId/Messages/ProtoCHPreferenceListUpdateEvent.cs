/*
 * Event announcing a change to a named preference list, identifying the entry by id and,
 * optionally, the user. protobuf-net maps fields 1 to 4. The payload type and user id are optional
 * and use nullable backing fields, while the name and the entry id are required.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
public class ProtoCHPreferenceListUpdateEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private IExtension __pbn__extensionData;
    private ProtoCHPayloadType? __pbn__PayloadType;
    /// <summary>
    /// Null means no user id was set: UserId reads 0 and field 4 is omitted, so a real 0 differs
    /// from an absent id only through ShouldSerializeUserId.
    /// </summary>
    private long? __pbn__UserId;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_PREFERENCE_LIST_UPDATE_EVENT)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_PREFERENCE_LIST_UPDATE_EVENT);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// Fields 2 and 3 are IsRequired and are always written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name")]
    public string Name { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "preferenceEntryId")]
    public long PreferenceEntryId { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name = "userId")]
    public long UserId
    {
        get => __pbn__UserId.GetValueOrDefault();
        set => __pbn__UserId = value;
    }

    public bool ShouldSerializeUserId() => __pbn__UserId != null;

    public void ResetUserId() => __pbn__UserId = null;

    /// <summary>
    /// The checked cast throws OverflowException if the enum value does not fit in uint.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    /// <summary>
    /// Logs only Name and PreferenceEntryId. The user id and the payload type do not appear in the
    /// log output.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger
            .Property(Name, nameof(Name))
            .Property(PreferenceEntryId, nameof(PreferenceEntryId));
    }
}
