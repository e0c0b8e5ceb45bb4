/*
 * Request message carrying a symbol id, split-from and split-to values, a timestamp and an
 * optional rounding mode. The payload type reads as PROTO_SPLIT_CHART_REQ until it is assigned.
 * Fields 2 to 5 are required and always written, while the rounding mode and the payload type are
 * written only after assignment.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;
using Timer = System.Timers.Timer;
using ProtoBuf.Meta;
using Core.Protobuf.Common;


namespace Core.Protobuf.Server.Common
{
  [global::ProtoBuf.ProtoContract()]
  [global::System.Diagnostics.DebuggerDisplay("PayloadType:{PayloadType};RoundingType:{RoundingType};SplitFrom:{SplitFrom};SplitTo:{SplitTo};SymbolId:{SymbolId};Timestamp:{Timestamp}")]
  public class ProtoSplitChartReq : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_SPLIT_CHART_REQ)]
    public ProtoCSPayloadType PayloadType
    {
      get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SPLIT_CHART_REQ;
      set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCSPayloadType?);

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"symbolId")]
    public long SymbolId { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"splitFrom")]
    public long SplitFrom { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"splitTo")]
    public long SplitTo { get; set; }

    /// <summary>
    /// A plain long with no unit enforced here; Log passes it to TimestampProperty rather than
    /// Property, so it goes through the builder's timestamp method.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"timestamp")]
    public long Timestamp { get; set; }

    private ProtoRoundingType? __pbn__RoundingType;
    [global::ProtoBuf.ProtoMember(6, Name = @"roundingType")]
    [global::System.ComponentModel.DefaultValue(ProtoRoundingType.ROUND_MATH)]
    public ProtoRoundingType RoundingType
    {
      // Unset reads as ROUND_MATH. ResetRoundingType returns it to unset so field 6 is dropped
      // again, while assigning ROUND_MATH explicitly keeps it in the output.
      get => __pbn__RoundingType ?? ProtoRoundingType.ROUND_MATH;
      set => __pbn__RoundingType = value;
    }
    public bool ShouldSerializeRoundingType() => __pbn__RoundingType != null;
    public void ResetRoundingType() => __pbn__RoundingType = default(ProtoRoundingType?);


    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
      // Only RoundingType is logged with a presence flag, since it is the only optional field
      // apart from the payload type, and the payload type is not logged.
      builder
        .Property(RoundingType, ShouldSerializeRoundingType(), nameof(RoundingType))
        .Property(SplitFrom, nameof(SplitFrom))
        .Property(SplitTo, nameof(SplitTo))
        .Property(SymbolId, nameof(SymbolId))
        .TimestampProperty(Timestamp, nameof(Timestamp))
      ;
    }


    uint IHasPayloadType.PayloadType { get => (uint)PayloadType; }
  }
}
