/*
 * Event message whose only field is its payload type, so it carries nothing beyond its kind. It
 * does not implement ILoggableProtoObject.
 */
using System.ComponentModel;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

[ProtoContract()]
public class ProtoSLProfileHasChangesEvent : IExtensible, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_PROFILE_HAS_CHANGES_EVENT)]
  public ProtoSocialPayloadType PayloadType
  {
    // Unset reads as PROTO_SL_PROFILE_HAS_CHANGES_EVENT, so a decoded empty message still reports
    // this type.
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_PROFILE_HAS_CHANGES_EVENT;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
