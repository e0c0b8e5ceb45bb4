/*
 * Request to unsubscribe from the user given by UserId. It has the same shape as the subscribe
 * request and differs only in its payload type fallback.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

[ProtoContract()]
[DebuggerDisplay("PayloadType:{PayloadType};UserId:{UserId}")]
public class ProtoSLProfileUnSubscribeReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_PROFILE_UNSUBSCRIBE_REQ)]
  public ProtoSocialPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_PROFILE_UNSUBSCRIBE_REQ;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  [ProtoMember(2, IsRequired = true, Name = @"userId")]
  public long UserId { get; set; }

  /// <summary>
  /// Only UserId is logged; the payload type is not.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) => builder.Property(UserId, nameof(UserId));
  /// <summary>
  /// Casts the enum to uint for callers that work through IHasPayloadType.
  /// </summary>
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
