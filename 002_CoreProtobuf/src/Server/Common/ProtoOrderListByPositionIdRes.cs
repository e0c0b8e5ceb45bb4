/*
 * Carries a list of orders and a HasMore flag, serialized with protobuf-net. The order list exists
 * from construction and has no setter, so it is never null and deserialization appends to it.
 * HasMore is required and always written, even when false. Log writes HasMore first, then the list
 * with ListPropertyOptions.None instead of the LogAll used by the margin messages.
 */
namespace Core.Protobuf.Server.Common;

/// <summary>
///      <para>
///          Sent after ProtoOrderListByPositionIdReq.
///      </para>
/// </summary>
[System.Diagnostics.DebuggerDisplay("HasMore:{HasMore};Order:{Order};PayloadType:{PayloadType}")]
[global::ProtoBuf.ProtoContract()]
public class ProtoOrderListByPositionIdRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject, Core.Protobuf.Common.IHasPayloadType
{
  private global::ProtoBuf.IExtension __pbn__extensionData;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  private ProtoCSPayloadType? __pbn__PayloadType;
  [global::ProtoBuf.ProtoMember(1, Name=@"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_ORDER_LIST_BY_POSITION_ID_RES)]
  public ProtoCSPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ORDER_LIST_BY_POSITION_ID_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  /// <summary>
  /// Getter-only, so entries are added in place; an empty list writes no field-2 entries.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, Name=@"order")]
  public global::System.Collections.Generic.List<ProtoOrder> Order { get; } = new global::System.Collections.Generic.List<ProtoOrder>();

  [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hasMore")]
  public bool HasMore { get; set; }

  void Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder) =>
    builder
      .Property(HasMore, nameof(HasMore))
      .ListProperty(Order, nameof(Order), Core.Protobuf.Common.ListPropertyOptions.None)
  ;

  /// <summary>
  /// The checked cast makes a negative tag value throw OverflowException rather than wrapping to a
  /// large unsigned number.
  /// </summary>
  uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
