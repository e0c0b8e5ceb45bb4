/*
 * Request message for splitting a symbol. It carries a symbol id, split-from and split-to values
 * and four required flags. It also has optional fields: a comment, two rounding modes, a
 * cancel-pending flag, a pair of position ids and a keep-original-book flag. The required fields
 * (2 to 4 and 9 to 12) are plain auto properties that protobuf-net always writes. Each optional
 * field is held in a nullable backing field whose getter substitutes a default, with a
 * ShouldSerialize method that tells protobuf-net whether to write it and a Reset method that
 * clears it. This lets a reader tell an unset field from one set to its default value, and Log
 * passes those presence flags to the builder alongside each optional value.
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
  [global::System.Diagnostics.DebuggerDisplay("AddNewPrice:{AddNewPrice};BalanceAdjustments:{BalanceAdjustments};CancelPendingOrders:{CancelPendingOrders};CloseSmallPositions:{CloseSmallPositions};Comment:{Comment};DeleteSLTP:{DeleteSLTP};FromPositionId:{FromPositionId};KeepOriginalBook:{KeepOriginalBook};PayloadType:{PayloadType};RoundingPriceType:{RoundingPriceType};RoundingVolumeType:{RoundingVolumeType};SplitFrom:{SplitFrom};SplitTo:{SplitTo};SymbolId:{SymbolId};ToPositionId:{ToPositionId}")]
  public class ProtoManagerSplitSymbolReq : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_SPLIT_SYMBOL_REQ)]
    public ProtoCSPayloadType PayloadType
    {
      get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_SPLIT_SYMBOL_REQ;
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

    private string __pbn__Comment;
    [global::ProtoBuf.ProtoMember(5, Name = @"comment")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Comment
    {
      // Reads as an empty string when unset, but ShouldSerializeComment checks only the backing
      // field, so assigning "" still writes field 5 while never assigning it writes nothing.
      get => __pbn__Comment ?? "";
      set => __pbn__Comment = value;
    }
    public bool ShouldSerializeComment() => __pbn__Comment != null;
    public void ResetComment() => __pbn__Comment = null;

    private bool? __pbn__CancelPendingOrders;
    [global::ProtoBuf.ProtoMember(6, Name = @"cancelPendingOrders")]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool CancelPendingOrders
    {
      // Example: a new instance reads false and skips field 6; after CancelPendingOrders = false
      // it still reads false, but field 6 is now written with false.
      get => __pbn__CancelPendingOrders ?? default(bool);
      set => __pbn__CancelPendingOrders = value;
    }
    public bool ShouldSerializeCancelPendingOrders() => __pbn__CancelPendingOrders != null;
    public void ResetCancelPendingOrders() => __pbn__CancelPendingOrders = default(bool?);

    private ProtoRoundingType? __pbn__RoundingVolumeType;
    [global::ProtoBuf.ProtoMember(7, Name = @"roundingVolumeType")]
    [global::System.ComponentModel.DefaultValue(ProtoRoundingType.ROUND_MATH)]
    public ProtoRoundingType RoundingVolumeType
    {
      // Unset volume rounding reads as ROUND_MATH, matching the DefaultValue attribute above; only
      // an explicit assignment puts field 7 in the output.
      get => __pbn__RoundingVolumeType ?? ProtoRoundingType.ROUND_MATH;
      set => __pbn__RoundingVolumeType = value;
    }
    public bool ShouldSerializeRoundingVolumeType() => __pbn__RoundingVolumeType != null;
    public void ResetRoundingVolumeType() => __pbn__RoundingVolumeType = default(ProtoRoundingType?);

    private ProtoRoundingType? __pbn__RoundingPriceType;
    [global::ProtoBuf.ProtoMember(8, Name = @"roundingPriceType")]
    [global::System.ComponentModel.DefaultValue(ProtoRoundingType.ROUND_MATH)]
    public ProtoRoundingType RoundingPriceType
    {
      // Price rounding is held separately from volume rounding, so each can be left unset or set
      // on its own.
      get => __pbn__RoundingPriceType ?? ProtoRoundingType.ROUND_MATH;
      set => __pbn__RoundingPriceType = value;
    }
    public bool ShouldSerializeRoundingPriceType() => __pbn__RoundingPriceType != null;
    public void ResetRoundingPriceType() => __pbn__RoundingPriceType = default(ProtoRoundingType?);

    /// <summary>
    /// Fields 9 to 12 have no presence tracking: an instance that never touches them sends false
    /// for all four.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"balanceAdjustments")]
    public bool BalanceAdjustments { get; set; }

    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"deleteSLTP")]
    public bool DeleteSLTP { get; set; }

    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"closeSmallPositions")]
    public bool CloseSmallPositions { get; set; }

    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"addNewPrice")]
    public bool AddNewPrice { get; set; }

    private long? __pbn__FromPositionId;
    /// <summary>
    /// Unset reads as 0, so a caller that must tell an unset value from position 0 has to check
    /// ShouldSerializeFromPositionId.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name = @"fromPositionId")]
    public long FromPositionId
    {
      get => __pbn__FromPositionId ?? default(long);
      set => __pbn__FromPositionId = value;
    }
    public bool ShouldSerializeFromPositionId() => __pbn__FromPositionId != null;
    public void ResetFromPositionId() => __pbn__FromPositionId = default(long?);

    private long? __pbn__ToPositionId;
    /// <summary>
    /// Uses the same presence pattern as FromPositionId; the two are independent, so either can be
    /// sent without the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name = @"toPositionId")]
    public long ToPositionId
    {
      get => __pbn__ToPositionId ?? default(long);
      set => __pbn__ToPositionId = value;
    }
    public bool ShouldSerializeToPositionId() => __pbn__ToPositionId != null;
    public void ResetToPositionId() => __pbn__ToPositionId = default(long?);

    private bool? __pbn__KeepOriginalBook;
    /// <summary>
    /// Unset reads as false, like CancelPendingOrders, but this property has no DefaultValue
    /// attribute.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, Name = @"keepOriginalBook")]
    public bool KeepOriginalBook
    {
      get => __pbn__KeepOriginalBook ?? default(bool);
      set => __pbn__KeepOriginalBook = value;
    }
    public bool ShouldSerializeKeepOriginalBook() => __pbn__KeepOriginalBook != null;
    public void ResetKeepOriginalBook() => __pbn__KeepOriginalBook = default(bool?);


    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
      // Values are logged in alphabetical order of name. Each optional value is passed with its
      // ShouldSerialize result, so the builder receives whether it was set. BalanceAdjustments is
      // the only value sent through SecureProperty.
      builder
        .Property(AddNewPrice, nameof(AddNewPrice))
        .SecureProperty(BalanceAdjustments, nameof(BalanceAdjustments))
        .Property(CancelPendingOrders, ShouldSerializeCancelPendingOrders(), nameof(CancelPendingOrders))
        .Property(CloseSmallPositions, nameof(CloseSmallPositions))
        .Property(Comment, ShouldSerializeComment(), nameof(Comment))
        .Property(DeleteSLTP, nameof(DeleteSLTP))
        .Property(FromPositionId, ShouldSerializeFromPositionId(), nameof(FromPositionId))
        .Property(KeepOriginalBook, ShouldSerializeKeepOriginalBook(), nameof(KeepOriginalBook))
        .Property(RoundingPriceType, ShouldSerializeRoundingPriceType(), nameof(RoundingPriceType))
        .Property(RoundingVolumeType, ShouldSerializeRoundingVolumeType(), nameof(RoundingVolumeType))
        .Property(SplitFrom, nameof(SplitFrom))
        .Property(SplitTo, nameof(SplitTo))
        .Property(SymbolId, nameof(SymbolId))
        .Property(ToPositionId, ShouldSerializeToPositionId(), nameof(ToPositionId))
      ;
    }


    /// <summary>
    /// Exposes the payload type as a uint; an unset payload type still yields the numeric value of
    /// PROTO_MANAGER_SPLIT_SYMBOL_REQ.
    /// </summary>
    uint IHasPayloadType.PayloadType { get => (uint)PayloadType; }
  }
}
