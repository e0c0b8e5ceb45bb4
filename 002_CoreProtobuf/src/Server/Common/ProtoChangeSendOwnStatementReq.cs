/*
 * Carries a request to switch an account's own-statement sending on or off, serialized with
 * protobuf-net. SendOwnStatement is required, so it is written even when false; the type tag is
 * optional and written only once assigned.
 */
namespace Core.Protobuf.Server.Common;

/// <summary>
///      <para>
///          Enable / Disable EA account writing own Statement function.
///      </para>
/// </summary>
[global::ProtoBuf.ProtoContract()]
public class ProtoChangeSendOwnStatementReq : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType, Core.Protobuf.Common.ILoggableProtoObject
{
  private global::ProtoBuf.IExtension __pbn__extensionData;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  private ProtoCSPayloadType? __pbn__PayloadType;
  [global::ProtoBuf.ProtoMember(1, Name=@"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CHANGE_SEND_OWN_STATEMENT_REQ)]
  public ProtoCSPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CHANGE_SEND_OWN_STATEMENT_REQ;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  /// <summary>
  /// Has no nullable backing field or ShouldSerialize method, so false and never-assigned look the
  /// same on the wire.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sendOwnStatement")]
  public bool SendOwnStatement { get; set; }

  /// <summary>
  /// The checked cast makes a negative tag value throw OverflowException.
  /// </summary>
  uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)PayloadType);

  public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger) =>
    protoLogger
      .Property(SendOwnStatement, nameof(SendOwnStatement))
  ;
}
