using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

/// <summary>
///      <para>
///          Sent by Client to Unlink two existing orders in a One Cancels Other (OCO) relationship.
///          Once an OCO relationship has been created if either of the 2 chained order gets Filled (or partially Filled) then the other will be Cancelled.
///          Sending this message will unlink the orders and then either order's execution will have no impact on the other.
///          Requires either administrative or DEAL WRITE permissions for a given client.
///          A user has to execute the request on account created using Open API. The request is authenticated on user permissions managed through the ID service.
///      </para>
/// </summary>
[DebuggerDisplay("OrderId1:{OrderId1};OrderId2:{OrderId2};PayloadType:{PayloadType}")]
[ProtoContract]
public class ProtoUnLinkOCOOrdersReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  /// <summary>
  /// Stores unrecognised fields so that they survive a round trip through this type.
  /// </summary>
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
    Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  private ProtoCSPayloadType? __pbn__PayloadType;

  /// <summary>
  ///      <para>
  ///          Type is ProtoCSPayloadType. Used internally by the Packet Structure. For more information, see Messages section.
  ///      </para>
  /// </summary>
  [ProtoMember(1, Name = @"payloadType")]
  [System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_UNLINK_OCO_ORDERS_REQ)]
  public ProtoCSPayloadType PayloadType
  {
    // Defaults to PROTO_UNLINK_OCO_ORDERS_REQ. The field layout matches the link request, so only
    // this value tells the two requests apart.
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_UNLINK_OCO_ORDERS_REQ;
    set => __pbn__PayloadType = value;
  }

  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  /// <summary>
  ///      <para>
  ///          Unique order identifier assigned by the server, identity of the order being linked to order with orderId2. Type is Int64. Order must be in ORDER_STATUS_ACCEPTED state for the request to be successful.
  ///      </para>
  /// </summary>
  [ProtoMember(2, IsRequired = true, Name = @"orderId1")]
  public long OrderId1 { get; set; }

  /// <summary>
  ///      <para>
  ///          Unique order identifier assigned by the server, identity of the order being linked to order with orderId1. Type is Int64. Order must be in ORDER_STATUS_ACCEPTED state for the request to be successful.
  ///      </para>
  /// </summary>
  [ProtoMember(3, IsRequired = true, Name = @"orderId2")]
  public long OrderId2 { get; set; }

  /// <summary>
  /// Both order ids are always logged; they are required and so always present.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) => builder.Property(OrderId1, nameof(OrderId1))
    .Property(OrderId2, nameof(OrderId2));

  /// <summary>
  /// The checked cast throws OverflowException rather than wrapping if PayloadType is negative.
  /// </summary>
  uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
