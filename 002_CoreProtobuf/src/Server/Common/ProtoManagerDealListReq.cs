/*
 * Protobuf-net request for a filtered list of deals between FromTimestamp and ToTimestamp,
 * optionally narrowed by trader ids, group ids, a row cap and three flags. The timestamps are
 * required and always written. MaxRows and the flags keep nullable backing fields, so an explicit
 * assignment can be told apart from the default. Its explicit Log passes that set-or-not state to
 * the builder for each optional scalar, and the class implements IProtoHistoryListReq alongside
 * the payload and logging interfaces.
 */
using System.Diagnostics;

using Core.Protobuf.Common;

using ProtoBuf;

using Core.Protobuf.Server.Interfaces;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
[DebuggerDisplay("ClosingDealsOnly:{ClosingDealsOnly};" +
                "FromTimestamp:{FromTimestamp};" +
                "GroupId:{GroupId};" +
                "IncludeAdditionalVolumes:{IncludeAdditionalVolumes};" +
                "MaxRows:{MaxRows};" +
                "PayloadType:{PayloadType};" +
                "ToTimestamp:{ToTimestamp};" +
                "TraderId:{TraderId};" +
                "WithFilledVolumeOnly:{WithFilledVolumeOnly}")]
public class ProtoManagerDealListReq : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoHistoryListReq
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_DEAL_LIST_REQ;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// Has no initializer, so it stays null until assigned or filled by deserialization; code that
    /// reads TraderId or GroupId must handle null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"traderId")]
    public long[] TraderId { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = @"fromTimestamp", IsRequired = true)]
    public long FromTimestamp { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name = @"toTimestamp", IsRequired = true)]
    public long ToTimestamp { get; set; }

    [global::ProtoBuf.ProtoMember(5, Name = @"maxRows")]
    public int MaxRows
    {
        // Falls back to 0 when unset and has no DefaultValue attribute, so ShouldSerializeMaxRows
        // is the only way to tell an unset cap from an explicit 0.
        get => __pbn__MaxRows ?? default;
        set => __pbn__MaxRows = value;
    }
    private int? __pbn__MaxRows;
    /// <summary>
    /// An explicit 0 is still written, because this checks whether a value was assigned, not what
    /// the value is.
    /// </summary>
    public bool ShouldSerializeMaxRows() => __pbn__MaxRows is not null;
    public void ResetMaxRows() => __pbn__MaxRows = null;

    [global::ProtoBuf.ProtoMember(6, Name = @"closingDealsOnly")]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool ClosingDealsOnly
    {
        // Unset reads as false. IncludeAdditionalVolumes and WithFilledVolumeOnly follow the same
        // nullable pattern, so assigning false still puts the field on the wire.
        get => __pbn__ClosingDealsOnly ?? false;
        set => __pbn__ClosingDealsOnly = value;
    }
    private bool? __pbn__ClosingDealsOnly;
    public bool ShouldSerializeClosingDealsOnly() => __pbn__ClosingDealsOnly is not null;
    public void ResetClosingDealsOnly() => __pbn__ClosingDealsOnly = null;

    [global::ProtoBuf.ProtoMember(7, Name = @"includeAdditionalVolumes")]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool IncludeAdditionalVolumes
    {
        get => __pbn__IncludeAdditionalVolumes ?? false;
        set => __pbn__IncludeAdditionalVolumes = value;
    }
    private bool? __pbn__IncludeAdditionalVolumes;
    public bool ShouldSerializeIncludeAdditionalVolumes() => __pbn__IncludeAdditionalVolumes is not null;
    public void ResetIncludeAdditionalVolumes() => __pbn__IncludeAdditionalVolumes = null;

    [global::ProtoBuf.ProtoMember(8, Name = @"withFilledVolumeOnly")]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool WithFilledVolumeOnly
    {
        get => __pbn__WithFilledVolumeOnly ?? false;
        set => __pbn__WithFilledVolumeOnly = value;
    }
    private bool? __pbn__WithFilledVolumeOnly;
    public bool ShouldSerializeWithFilledVolumeOnly() => __pbn__WithFilledVolumeOnly is not null;
    public void ResetWithFilledVolumeOnly() => __pbn__WithFilledVolumeOnly = null;

    [global::ProtoBuf.ProtoMember(9, Name = @"groupId")]
    public long[] GroupId { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // Each optional scalar is passed with its ShouldSerialize result, so the builder receives
        // whether the value was assigned as well as the value itself; the timestamps and arrays
        // have no such flag.
        builder.Property(ClosingDealsOnly, ShouldSerializeClosingDealsOnly(), nameof(ClosingDealsOnly));
        builder.TimestampProperty(FromTimestamp, nameof(FromTimestamp));
        builder.ListProperty(GroupId, nameof(GroupId));
        builder.Property(IncludeAdditionalVolumes, ShouldSerializeIncludeAdditionalVolumes(), nameof(IncludeAdditionalVolumes));
        builder.Property(MaxRows, ShouldSerializeMaxRows(), nameof(MaxRows));
        builder.TimestampProperty(ToTimestamp, nameof(ToTimestamp));
        // Entries follow the alphabetical order of property names, matching the DebuggerDisplay
        // string, not the tag order.
        builder.ListProperty(TraderId, nameof(TraderId));
        builder.Property(WithFilledVolumeOnly, ShouldSerializeWithFilledVolumeOnly(), nameof(WithFilledVolumeOnly));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
