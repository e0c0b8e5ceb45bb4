/*
 * Defines a protobuf-net request with a broker name, a settings type, an optional zipped flag and
 * a payload type code. BrokerName and Type are plain auto-properties marked required, so they are
 * written on every serialisation with no presence tracking. IsZipped and PayloadType use nullable
 * backing fields with ShouldSerialize and Reset methods.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay("BrokerName:{BrokerName};IsZipped:{IsZipped};PayloadType:{PayloadType};Type:{Type}")]
public class ProtoCIDGetDefaultGuiSettingsReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_GET_DEFAULT_GUI_SETTINGS_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_DEFAULT_GUI_SETTINGS_REQ;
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

    /// <summary>
    /// Required members have no ShouldSerialize method, so an unassigned Type is sent as its enum's
    /// zero value instead of being omitted.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = "brokerName")]
    public string BrokerName { get; set; }

    [ProtoMember(3, IsRequired = true, Name = "type")]
    public ProtoCIDGuiSettingsType Type { get; set; }

    [ProtoMember(5, Name = "isZipped")]
    [System.ComponentModel.DefaultValue(false)]
    public bool IsZipped
    {
        get
        {
            // Unset and explicitly false both read as false here. Only ShouldSerializeIsZipped
            // tells them apart, and only an assigned value is written for tag 5.
            return __pbn__IsZipped ?? default(bool);
        }
        set
        {
            __pbn__IsZipped = value;
        }
    }

    public bool ShouldSerializeIsZipped()
    {
        return __pbn__IsZipped != null;
    }

    public void ResetIsZipped()
    {
        __pbn__IsZipped = null;
    }

    private bool? __pbn__IsZipped;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder.Property(BrokerName, nameof(BrokerName))
                    .Property(IsZipped, ShouldSerializeIsZipped(), nameof(IsZipped))
                    .Property(Type, nameof(Type));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
