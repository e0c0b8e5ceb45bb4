/*
 * Acknowledgement of an unsubscribe request that carries only its payload type and keeps unknown
 * fields through IExtensible.
 */
using System.ComponentModel;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

[ProtoContract()]
public class ProtoSLProfileUnSubscribeRes : IExtensible, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_PROFILE_UNSUBSCRIBE_RES)]
  public ProtoSocialPayloadType PayloadType
  {
    // Falls back to PROTO_SL_PROFILE_UNSUBSCRIBE_RES when unset. ShouldSerializePayloadType keeps
    // it off the wire until a value is assigned.
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_PROFILE_UNSUBSCRIBE_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
