/*
 * Request for one profile, identified by an optional UserId, an optional NickName, or both.
 * protobuf-net writes only the fields that were assigned. Log passes the nickname through
 * SecureProperty and the id through Property, each with its set flag.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

[ProtoContract()]
[DebuggerDisplay("NickName:{NickName};PayloadType:{PayloadType};UserId:{UserId}")]
public class ProtoSLProfileReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_PROFILE_REQ)]
  public ProtoSocialPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_PROFILE_REQ;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  /// <summary>
  /// Clears the payload type so it is left off the wire again and reads as the fallback.
  /// </summary>
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  [ProtoMember(2, Name = @"userId")]
  public long UserId
  {
    // Unset reads as 0. Use ShouldSerializeUserId to tell an absent id from an explicit 0.
    get => __pbn__UserId ?? default;
    set => __pbn__UserId = value;
  }
  public bool ShouldSerializeUserId() => __pbn__UserId != null;
  public void ResetUserId() => __pbn__UserId = null;
  private long? __pbn__UserId;

  [ProtoMember(3, Name = @"nickName")]
  [global::System.ComponentModel.DefaultValue("")]
  public string NickName
  {
    // Unset reads as "" while ShouldSerializeNickName stays false, so an empty value read back
    // does not mean a nickname was sent.
    get => __pbn__NickName ?? "";
    set => __pbn__NickName = value;
  }
  public bool ShouldSerializeNickName() => __pbn__NickName != null;
  public void ResetNickName() => __pbn__NickName = null;
  private string __pbn__NickName;
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder
      .SecureProperty(NickName, ShouldSerializeNickName(), nameof(NickName))
      .Property(UserId, ShouldSerializeUserId(), nameof(UserId));
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
