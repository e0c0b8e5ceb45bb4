/*
 * Version response with one required Version string next to its payload type. Log records only the
 * version.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

using global::System;
using global::System.ComponentModel;


[ProtoContract]
public class ProtoVersionRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_VERSION_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_VERSION_RES;
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// Only an explicitly assigned payload type is written; otherwise the getter falls back to
    /// PROTO_VERSION_RES.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>Gets or sets the version.</summary>
    [ProtoMember(2, Name = @"version", IsRequired = true)]
    public string Version { get; set; }

    /// <summary>
    /// Numeric payload type, seen only through IHasPayloadType.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// Version has no initializer, so it is null until assigned, unlike the optional strings that
    /// fall back to an empty string. Log receives it as it is.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) =>
        protoLogger.Property(Version, nameof(Version));
}
