using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

/// <summary>
/// Response to ProtoGetAccountEquityReq. Indicates the equity of the trading account
/// </summary>
[DebuggerDisplay("Balance:{Balance};Equity:{Equity};MoneyDigits:{MoneyDigits};PayloadType:{PayloadType}")]
[ProtoContract]
public class ProtoGetAccountEquityRes
  : IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoMoneyDigits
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
  [System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_GET_ACCOUNT_EQUITY_RES)]
  public ProtoCSPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_GET_ACCOUNT_EQUITY_RES;
    set => __pbn__PayloadType = value;
  }

  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  /// <summary>
  /// Account current equity. Type is Int64.
  /// </summary>
  [ProtoMember(2, IsRequired = true, Name = @"equity")]
  public long Equity { get; set; }

  /// <summary>
  /// Balance is optional while Equity is required. An unset balance reads 0, so check
  /// ShouldSerializeBalance.
  /// </summary>
  private long? __pbn__Balance;

  [ProtoMember(3, Name = @"balance")]
  public long Balance
  {
    get => __pbn__Balance ?? default;
    set => __pbn__Balance = value;
  }

  public bool ShouldSerializeBalance() => __pbn__Balance != null;
  public void ResetBalance() => __pbn__Balance = null;

  /// <summary>
  /// Scales the money fields. For example, Balance 123456 with MoneyDigits 2 means 1234.56. If
  /// unset, it reads 0, meaning no scaling.
  /// </summary>
  private uint? __pbn__MoneyDigits;

  /// <summary>
  /// Specifies how balance amount is represented. Actual balance can be calculated by dividing balance number by 10 ^ moneyDigits. Type is UInt32.
  /// </summary>
  [ProtoMember(4, Name = @"moneyDigits")]
  public uint MoneyDigits
  {
    get => __pbn__MoneyDigits ?? default;
    set => __pbn__MoneyDigits = value;
  }

  public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
  public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

  /// <summary>
  /// Balance goes through SecureProperty while Equity uses Property, so the two are treated
  /// differently in logs.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder
      .SecureProperty(Balance, ShouldSerializeBalance(), nameof(Balance))
      .Property(Equity, nameof(Equity))
      .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
    ;

  /// <summary>
  /// The checked cast throws OverflowException rather than wrapping if PayloadType is negative.
  /// </summary>
  uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
