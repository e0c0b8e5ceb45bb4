/*
 * Defines a protobuf-net event message with a broker name, a settings type, a current version
 * string and a payload type code. The three data members are required auto-properties, written on
 * every serialisation with no presence tracking. The payload type falls back to the event code
 * when unset and is sent only after assignment.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay("BrokerName:{BrokerName};CurrentVersion:{CurrentVersion};PayloadType:{PayloadType};Type:{Type}")]
public class ProtoCIDUpdateGuiSettingsEvent : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_UPDATE_GUI_SETTINGS_EVENT)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_UPDATE_GUI_SETTINGS_EVENT;
        }
        set
        {
            __pbn__PayloadType = value;
        }
    }

    public bool ShouldSerializePayloadType()
    {
        return __pbn__PayloadType != null;
    }

    public void ResetPayloadType()
    {
        __pbn__PayloadType = null;
    }

    private ProtoCHPayloadType? __pbn__PayloadType;

    [ProtoMember(2, IsRequired = true, Name = "brokerName")]
    public string BrokerName { get; set; }

    [ProtoMember(3, IsRequired = true, Name = "type")]
    public ProtoCIDGuiSettingsType Type { get; set; }

    /// <summary>
    /// Tag 4 is not used by this contract and the version goes in tag 5, so any field arriving as
    /// tag 4 ends up in the extension data.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name = "currentVersion")]
    public string CurrentVersion { get; set; }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder.Property(BrokerName, nameof(BrokerName))
				.Property(CurrentVersion, nameof(CurrentVersion))
                .Property(Type, nameof(Type));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
