/*
 * Defines the protobuf-net server info reply, carrying a required server version string next to
 * the optional payload type. Only the version is written to the log builder.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay( "PayloadType:{PayloadType};ServerVersion:{ServerVersion}" )]
public class ProtoCHServerInfoRes : ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    private ProtoCHPayloadType? __pbn__PayloadType;
    [ProtoMember( 1, IsRequired = false, Name = @"payloadType", DataFormat = DataFormat.TwosComplement )]
    [DefaultValue( ProtoCHPayloadType.CH_SERVER_INFO_RES )]
    public ProtoCHPayloadType PayloadType
    {
        // Unset, this reads as CH_SERVER_INFO_RES, and ShouldSerializePayloadType keeps it off the
        // wire until it is assigned.
        get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_SERVER_INFO_RES;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCHPayloadType?);

    /// <summary>
    /// A required string with no default, so a new instance holds null until it is set.
    /// </summary>
    [ProtoMember( 2, Name = @"serverVersion", IsRequired = true )]
    public string ServerVersion { get; set; }

    void ILoggableProtoObject.Log( IProtoLogBuilder builder ) => builder.Property( ServerVersion, nameof(ServerVersion) );

    /// <summary>
    /// Throws OverflowException for a negative payload value rather than wrapping.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
