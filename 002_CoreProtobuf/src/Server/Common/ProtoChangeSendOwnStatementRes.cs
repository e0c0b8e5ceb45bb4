/*
 * Acknowledges the own-statement change with nothing but the type tag. It has no data fields and,
 * unlike the request, does not implement ILoggableProtoObject, so it offers no Log method. Fields
 * this contract does not know that are read during deserialization are kept in the extension
 * object.
 */
namespace Core.Protobuf.Server.Common;

/// <summary>
///      <para>
///          Successful response to the `ProtoChangeSendOwnStatementReq`
///      </para>
/// </summary>
[global::ProtoBuf.ProtoContract()]
public class ProtoChangeSendOwnStatementRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType
{
  private global::ProtoBuf.IExtension __pbn__extensionData;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  private ProtoCSPayloadType? __pbn__PayloadType;
  [global::ProtoBuf.ProtoMember(1, Name=@"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CHANGE_SEND_OWN_STATEMENT_RES)]
  public ProtoCSPayloadType PayloadType
  {
    // When unset this still reads as the response tag, though it is not serialized until assigned.
    get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CHANGE_SEND_OWN_STATEMENT_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;

  uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
