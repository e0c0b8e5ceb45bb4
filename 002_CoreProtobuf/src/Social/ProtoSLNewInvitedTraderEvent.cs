using System.ComponentModel;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

/// <summary>
/// Event carrying no data; its arrival signals that someone signed up through the user's invite,
/// so the invited traders count should be downloaded again.
/// </summary>
[ProtoContract()]
public class ProtoSLNewInvitedTraderEvent : IExtensible, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_NEW_INVITED_TRADER_EVENT)]
  public ProtoSocialPayloadType PayloadType
  {
    // Unset reads as the new-invited-trader event value without sending field 1.
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_NEW_INVITED_TRADER_EVENT;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
