/*
 * Request for the profiles of the users in the UserId array, with an optional avatar size,
 * serialized with protobuf-net. Unlike the light search request, AvatarSize here is optional: when
 * unset it reads as NONE and is not written.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

[ProtoContract()]
[DebuggerDisplay("AvatarSize:{AvatarSize};PayloadType:{PayloadType};UserId:{UserId}")]
public class ProtoSLv1ProfileReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_V1_PROFILE_REQ)]
  public ProtoSocialPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_V1_PROFILE_REQ;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  [ProtoMember(2, Name = @"userId")]
  public long[] UserId { get; set; }

  [ProtoMember(3, Name = @"avatarSize")]
  [DefaultValue(ProtoSLPictureSize.NONE)]
  public ProtoSLPictureSize AvatarSize
  {
    // The getter's fallback matches the DefaultValue attribute, so both give NONE for an unset
    // size.
    get => __pbn__AvatarSize ?? ProtoSLPictureSize.NONE;
    set => __pbn__AvatarSize = value;
  }
  public bool ShouldSerializeAvatarSize() => __pbn__AvatarSize != null;
  public void ResetAvatarSize() => __pbn__AvatarSize = null;
  private ProtoSLPictureSize? __pbn__AvatarSize;
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder.Property(AvatarSize, ShouldSerializeAvatarSize(), nameof(AvatarSize)).ListProperty(UserId, nameof(UserId));

  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
