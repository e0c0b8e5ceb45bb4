/*
 * Carries a request to change basic account settings (deposit asset, leverage, account type, fair
 * stop-out flag and stop-out strategy), serialized with protobuf-net. Every field except the type
 * tag keeps a nullable backing field, reads as its type's zero value when unset, and is written
 * only when its ShouldSerialize method returns true, so only assigned fields reach the wire. The
 * logging and tag members are explicit interface implementations, reachable only through
 * ILoggableProtoObject and IHasPayloadType.
 */
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

/// <summary>
/// The debugger view goes through the getters, so unset fields show their fallback values and
/// cannot be told apart from set ones there.
/// </summary>
[DebuggerDisplay("AccountType:{AccountType};DepositAssetId:{DepositAssetId};FairStopOut:{FairStopOut};LeverageInCents:{LeverageInCents};PayloadType:{PayloadType};StopOutStrategy:{StopOutStrategy}")]
[ProtoContract]
public class ProtoChangeBasicAccountAttributesReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
    Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  private ProtoCSPayloadType? __pbn__PayloadType;

  [ProtoMember(1, Name = @"payloadType")]
  [System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CHANGE_BASIC_ACCOUNT_ATTRIBUTES_REQ)]
  public ProtoCSPayloadType PayloadType
  {
    // When unset this reads as this request's own tag, yet ShouldSerializePayloadType stays false
    // until a value is assigned.
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CHANGE_BASIC_ACCOUNT_ATTRIBUTES_REQ;
    set => __pbn__PayloadType = value;
  }

  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  private long? __pbn__DepositAssetId;

  [ProtoMember(2, Name = @"depositAssetId")]
  public long DepositAssetId
  {
    get => __pbn__DepositAssetId ?? default;
    set => __pbn__DepositAssetId = value;
  }

  public bool ShouldSerializeDepositAssetId() => __pbn__DepositAssetId != null;
  public void ResetDepositAssetId() => __pbn__DepositAssetId = null;

  private uint? __pbn__LeverageInCents;

  [ProtoMember(3, Name = @"leverageInCents")]
  public uint LeverageInCents
  {
    // Stored as an unsigned integer, so no negative value can be expressed; unset reads 0.
    get => __pbn__LeverageInCents ?? default;
    set => __pbn__LeverageInCents = value;
  }

  public bool ShouldSerializeLeverageInCents() => __pbn__LeverageInCents != null;
  public void ResetLeverageInCents() => __pbn__LeverageInCents = null;

  private ProtoAccountType? __pbn__AccountType;

  [ProtoMember(4, Name = @"accountType")]
  [System.ComponentModel.DefaultValue(ProtoAccountType.HEDGED)]
  public ProtoAccountType AccountType
  {
    // When unset this reads as the enum's zero member through default, not through the
    // DefaultValue attribute above.
    get => __pbn__AccountType ?? default;
    set => __pbn__AccountType = value;
  }

  public bool ShouldSerializeAccountType() => __pbn__AccountType != null;
  public void ResetAccountType() => __pbn__AccountType = null;

  private bool? __pbn__FairStopOut;

  [ProtoMember(5, Name = @"fairStopOut")]
  public bool FairStopOut
  {
    get => __pbn__FairStopOut ?? default;
    set => __pbn__FairStopOut = value;
  }

  public bool ShouldSerializeFairStopOut() => __pbn__FairStopOut != null;
  public void ResetFairStopOut() => __pbn__FairStopOut = null;

  private ProtoStopOutStrategy? __pbn__StopOutStrategy;

  [ProtoMember(6, Name = @"stopOutStrategy")]
  [System.ComponentModel.DefaultValue(ProtoStopOutStrategy.MOST_MARGIN_USED_FIRST)]
  public ProtoStopOutStrategy StopOutStrategy
  {
    // Same fallback as AccountType: unset reads as the enum's zero member, independent of the
    // attribute.
    get => __pbn__StopOutStrategy ?? default;
    set => __pbn__StopOutStrategy = value;
  }

  public bool ShouldSerializeStopOutStrategy() => __pbn__StopOutStrategy != null;
  public void ResetStopOutStrategy() => __pbn__StopOutStrategy = null;

  /// <summary>
  /// Logs fields in name order rather than field-number order, passing each field's set flag
  /// alongside its value.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder
      .Property(AccountType, ShouldSerializeAccountType(), nameof(AccountType))
      .Property(DepositAssetId, ShouldSerializeDepositAssetId(), nameof(DepositAssetId))
      .Property(FairStopOut, ShouldSerializeFairStopOut(), nameof(FairStopOut))
      .Property(LeverageInCents, ShouldSerializeLeverageInCents(),  nameof(LeverageInCents))
      .Property(StopOutStrategy, ShouldSerializeStopOutStrategy(), nameof(StopOutStrategy));

  /// <summary>
  /// The checked conversion makes a negative tag value throw OverflowException.
  /// </summary>
  uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
