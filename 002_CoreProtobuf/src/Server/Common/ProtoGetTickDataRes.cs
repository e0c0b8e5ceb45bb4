/*
 * One chunk of tick data returned for a tick data request, with HasMore marking whether further
 * chunks follow. HasMore is required, so protobuf-net writes it even when false. TickData is a
 * get-only list that protobuf-net appends to when reading. GetItems exposes that same list through
 * IChunkyListResponse, and Log records HasMore before the list.
 */
using System.Collections.Generic;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

using global::System;
using global::System.ComponentModel;

[ProtoContract]
public class ProtoGetTickDataRes : global::ProtoBuf.IExtensible, IHasPayloadType, IChunkyListResponse<ProtoTickData>, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_GET_TICKDATA_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_TICKDATA_RES;
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// Reports true only once PayloadType has been assigned; ResetPayloadType turns it back to
    /// false.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>Gets the tick data.</summary>
    [ProtoMember(2, Name = @"tickData")]
    public List<ProtoTickData> TickData { get; } = new List<ProtoTickData>();

    /// <summary>Gets or sets a value indicating whether there's more data to load.</summary>
    [ProtoMember(3, Name = @"hasMore", IsRequired = true)]
    public bool HasMore { get; set; }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// Returns the message's own list, not a copy, so callers that add or remove items change what
    /// this response will serialize.
    /// </summary>
    public IList<ProtoTickData> GetItems() => TickData;

    /// <summary>
    /// HasMore is logged without a set flag because, as a required plain bool, it always has a
    /// value.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) =>
        protoLogger.Property(HasMore, nameof(HasMore))
            .ListProperty(TickData, nameof(TickData));
}
