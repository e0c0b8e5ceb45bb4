/*
 * Carries the reply to the expected margin request: a list of expected margin entries plus a money
 * digits value, serialized with protobuf-net. The list is created with the instance and has no
 * setter, so it is never null and deserialization adds entries to it. MoneyDigits is optional and
 * tracked through a nullable backing field. Log writes every entry, then the digits value with its
 * set flag.
 */
namespace Core.Protobuf.Server.Common;

/// <summary>
///      <para>
///          Response to the ProtoCalculateExpectedMarginReq.
///      </para>
/// </summary>
[global::ProtoBuf.ProtoContract()]
public class ProtoCalculateExpectedMarginRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType, Core.Protobuf.Common.ILoggableProtoObject
  , Core.Protobuf.Common.IProtoMoneyDigits
{
  private global::ProtoBuf.IExtension __pbn__extensionData;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  private ProtoCSPayloadType? __pbn__PayloadType;
  [global::ProtoBuf.ProtoMember(1, Name=@"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CALCULATE_EXPECTED_MARGIN_RES)]
  public ProtoCSPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CALCULATE_EXPECTED_MARGIN_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  /// <summary>
  /// Getter-only and filled at construction, so callers add to it rather than replace it; an empty
  /// list writes no field-2 entries.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, Name=@"margin")]
  public global::System.Collections.Generic.List<ProtoExpectedMargin> Margin { get; } = new global::System.Collections.Generic.List<ProtoExpectedMargin>();

  private uint? __pbn__MoneyDigits;
  [global::ProtoBuf.ProtoMember(3, Name=@"moneyDigits")]
  public uint MoneyDigits
  {
    // Reads 0 when unset; an explicit zero differs from the unset case only through
    // ShouldSerializeMoneyDigits.
    get => __pbn__MoneyDigits ?? default;
    set => __pbn__MoneyDigits = value;
  }
  public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
  public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

  uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)PayloadType);

  public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger) =>
    protoLogger
      .ListProperty(Margin, nameof(Margin), Core.Protobuf.Common.ListPropertyOptions.LogAll)
      .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
  ;
}
