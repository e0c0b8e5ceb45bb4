/*
 * Event reporting an action on a named preference, with an optional user id. protobuf-net maps the
 * payload type, name, action and user id to fields 1 to 4.
 */
using System.ComponentModel;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[Obsolete]
public class ProtoCHPreferenceUpdateEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private IExtension __pbn__extensionData;
    private ProtoCHPayloadType? __pbn__PayloadType;
    /// <summary>
    /// Null until set. UserId then reads 0, and ShouldSerializeUserId keeps field 4 off the wire.
    /// </summary>
    private long? __pbn__UserId;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.CH_PREFERENCE_UPDATE_EVENT)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.CH_PREFERENCE_UPDATE_EVENT);
        set { __pbn__PayloadType = value; }
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name")]
    public string Name { get; set; }

    /// <summary>
    /// Required field 3 starts as STORE_PREFERENCE, so a new event carries that action unless it is
    /// changed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "action")]
    public ProtoCHPreferenceUpdateAction Action { get; set; } = ProtoCHPreferenceUpdateAction.STORE_PREFERENCE;

    [global::ProtoBuf.ProtoMember(4, Name = "userId")]
    public long UserId
    {
        get => __pbn__UserId.GetValueOrDefault();
        set => __pbn__UserId = value;
    }

    public bool ShouldSerializeUserId() => __pbn__UserId != null;

    public void ResetUserId() => __pbn__UserId = null;

    /// <summary>
    /// Checked conversion: an out-of-range enum value throws rather than wrapping.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);

    /// <summary>
    /// The labels are literal strings rather than nameof, so renaming a property does not change
    /// the log text.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger
            .Property(Name, "Name")
            .Property(Action, "Action");
    }
}
