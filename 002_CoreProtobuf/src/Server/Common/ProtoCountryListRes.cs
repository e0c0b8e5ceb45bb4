/*
 * Response message listing countries, with a payload type that defaults to the country list
 * response. The Country list is get-only and starts empty, so readers and writers add to it rather
 * than replace it.
 */
using System.Collections.Generic;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common; 

using global::System;
using global::System.ComponentModel;
using global::System.Diagnostics;

[ProtoContract]
[DebuggerDisplay("Country:{Country};PayloadType:{PayloadType}")]
public class ProtoCountryListRes : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_COUNTRY_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_COUNTRY_LIST_RES;
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// Returns false after ResetPayloadType, which drops the value back to unset so it is no longer
    /// written.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Implemented explicitly, so Log is reachable only through an ILoggableProtoObject reference,
    /// not on a ProtoCountryListRes variable.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.ListProperty(Country, nameof(Country));

    /// <summary>
    /// Explicit interface member giving the numeric payload type; unset still yields
    /// PROTO_COUNTRY_LIST_RES.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>Gets the country.</summary>
    [ProtoMember(2, Name = @"country")]
    public List<ProtoCountry> Country { get; } = new List<ProtoCountry>();
}
