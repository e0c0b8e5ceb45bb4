/*
 * Carries a request to compute expected margin for one trader and symbol over lists of volumes and
 * stakes, serialized with protobuf-net. Optional scalars keep a nullable backing field, so an
 * unset value reads as its fallback but is written only when its ShouldSerialize method returns
 * true. Required fields are always written. The type tag is exposed as an unsigned number, and Log
 * hands each field to a log builder.
 */
namespace Core.Protobuf.Server.Common;

/// <summary>
///      <para>
///          Request expected margin calculation for given trader id, symbol id, and list of volumes and stakes.
///      </para>
///      <para>
///          You might want to set clientMsgId field to easily map request and response.
///      </para>
/// </summary>
[global::ProtoBuf.ProtoContract()]
public class ProtoCalculateExpectedMarginReq : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType, Core.Protobuf.Common.ILoggableProtoObject
{
  /// <summary>
  /// Holds fields this contract does not know that were read during deserialization; it is created
  /// only when asked for with createIfMissing.
  /// </summary>
  private global::ProtoBuf.IExtension __pbn__extensionData;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  private ProtoCSPayloadType? __pbn__PayloadType;
  [global::ProtoBuf.ProtoMember(1, Name=@"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CALCULATE_EXPECTED_MARGIN_REQ)]
  public ProtoCSPayloadType PayloadType
  {
    // When unset this still reads as the message's own tag, but it is not written until assigned,
    // so a fresh instance sends no tag field.
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CALCULATE_EXPECTED_MARGIN_REQ;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  private long? __pbn__TraderId;
  [global::ProtoBuf.ProtoMember(2, Name=@"traderId")]
  public long TraderId
  {
    get => __pbn__TraderId ?? default;
    set => __pbn__TraderId = value;
  }
  public bool ShouldSerializeTraderId() => __pbn__TraderId != null;
  public void ResetTraderId() => __pbn__TraderId = null;

  [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"symbolId")]
  public long SymbolId { get; set; }

  /// <summary>
  /// Plain array with no backing flag, so it stays null until assigned; both arrays are passed to
  /// Log as they are.
  /// </summary>
  [global::ProtoBuf.ProtoMember(4, Name=@"volume")]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
  public long[] Volume { get; set; }

  [global::ProtoBuf.ProtoMember(5, Name=@"stake")]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
  public long[] Stake { get; set; }

  /// <summary>
  /// The checked cast makes a negative tag value throw OverflowException instead of wrapping to a
  /// large unsigned number.
  /// </summary>
  uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)PayloadType);

  public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger) =>
    protoLogger
      .Property(TraderId, ShouldSerializeTraderId(), nameof(TraderId))
      .Property(SymbolId, nameof(SymbolId))
      .ListProperty(Volume, nameof(Volume), Core.Protobuf.Common.ListPropertyOptions.LogAll)
      .ListProperty(Stake, nameof(Stake), Core.Protobuf.Common.ListPropertyOptions.LogAll)
  ;
}
