/*
 * Reply to a subscribe request with no field beyond its payload type. It does not implement
 * ILoggableProtoObject.
 */
using System.ComponentModel;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

[ProtoContract()]
public class ProtoSLProfileSubscribeRes : IExtensible, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_PROFILE_SUBSCRIBE_RES)]
  public ProtoSocialPayloadType PayloadType
  {
    // Unset reads as PROTO_SL_PROFILE_SUBSCRIBE_RES, so a decoded empty message still reports this
    // type.
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_PROFILE_SUBSCRIBE_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
