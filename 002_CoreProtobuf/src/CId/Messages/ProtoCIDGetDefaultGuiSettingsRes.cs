/*
 * Defines the protobuf-net response that returns settings as a raw byte array, a current version
 * string and a payload type code. Both data members are required auto-properties, so they are
 * written every time without presence checks. The payload type falls back to the response code
 * when unset and is written only once assigned.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay("CurrentVersion:{CurrentVersion};PayloadType:{PayloadType};Settings:{Settings}")]
public class ProtoCIDGetDefaultGuiSettingsRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_GET_DEFAULT_GUI_SETTINGS_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_DEFAULT_GUI_SETTINGS_RES;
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

    [ProtoMember(2, IsRequired = true, Name = "settings")]
    public byte[] Settings { get; set; }

    [ProtoMember(3, IsRequired = true, Name = "currentVersion")]
    public string CurrentVersion { get; set; }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // Logs the version and the settings bytes. The payload type is not included.
        builder.Property(CurrentVersion, nameof(CurrentVersion))
                    .Property(Settings, nameof(Settings));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
