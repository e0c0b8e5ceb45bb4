using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

/// <summary>
/// Requests the equity (funds and profit/loss of all positions) of the trading account
/// </summary>
[DebuggerDisplay("PayloadType:{PayloadType};TraderId:{TraderId}")]
[ProtoContract]
public class ProtoGetAccountEquityReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  /// <summary>
  /// Stores unrecognised fields so that they survive a round trip through this type.
  /// </summary>
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
    Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  private ProtoCSPayloadType? __pbn__PayloadType;

  /// <summary>
  /// Type is ProtoCSPayloadType. Used internally by the Packet Structure.
  /// </summary>
  [ProtoMember(1, Name = @"payloadType")]
  [System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_GET_ACCOUNT_EQUITY_REQ)]
  public ProtoCSPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_ACCOUNT_EQUITY_REQ;
    set => __pbn__PayloadType = value;
  }

  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  /// <summary>
  /// The unique identifier of the account assigned by the server. Type is Int64.
  /// </summary>
  private long? __pbn__TraderId;

  /// <summary>
  /// Optional. When it is unset the getter returns 0, and ShouldSerializeTraderId keeps it off the
  /// wire.
  /// </summary>
  [ProtoMember(2, Name = @"traderId")]
  public long TraderId
  {
    get => __pbn__TraderId ?? default;
    set => __pbn__TraderId = value;
  }

  public bool ShouldSerializeTraderId() => __pbn__TraderId != null;
  public void ResetTraderId() => __pbn__TraderId = null;

  /// <summary>
  /// The set flag is passed so that the log can tell a missing TraderId from an id of 0.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder.Property(TraderId, ShouldSerializeTraderId(), nameof(TraderId));

  /// <summary>
  /// The checked cast throws OverflowException rather than wrapping if PayloadType is negative.
  /// </summary>
  uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
