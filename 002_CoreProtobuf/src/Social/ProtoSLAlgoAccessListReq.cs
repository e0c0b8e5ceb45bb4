using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

/// <summary>
/// Request for the list of algorithms the user has access to; it carries no fields. Its payload type is the algo purchases request, matching ProtoSLAlgoAccessListRes.
/// </summary>
[ProtoContract()]
[DebuggerDisplay("PayloadType:{PayloadType}")]
public class ProtoSLAlgoAccessListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_ALGO_PURCHASES_REQ)]
  public ProtoSocialPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ALGO_PURCHASES_REQ;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  void ILoggableProtoObject.Log(IProtoLogBuilder builder) { }
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
