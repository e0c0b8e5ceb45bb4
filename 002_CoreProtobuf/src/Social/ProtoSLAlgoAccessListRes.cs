/*
 * Response message that carries a list of ProtoSLAlgoAccess entries under a payload type, for
 * protobuf-net serialization. ILoggableProtoObject logging writes the list with
 * ListPropertyOptions.LogAll.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;
using System.Collections.Generic;

namespace Core.Protobuf.Social;

[ProtoContract()]
[DebuggerDisplay("Access:{Access};PayloadType:{PayloadType}")]
public class ProtoSLAlgoAccessListRes : ILoggableProtoObject, IExtensible, IHasPayloadType
{
  /// <summary>
  /// Holds fields the contract does not know, so they survive a decode and re-encode.
  /// GetExtensionObject creates it lazily.
  /// </summary>
  private IExtension __pbn__extensionData;

  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder
      .ListProperty(Access, nameof(Access), ListPropertyOptions.LogAll);

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_ALGO_PURCHASES_RES)]
  public ProtoSocialPayloadType PayloadType
  {
    // Unset reads as PROTO_SL_ALGO_PURCHASES_RES. ShouldSerializePayloadType keeps that fallback
    // off the wire unless a value was assigned.
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ALGO_PURCHASES_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;
  uint IHasPayloadType.PayloadType => (uint)PayloadType;

  [ProtoMember(2, Name = @"access")]
  public List<ProtoSLAlgoAccess> Access { get; } = new List<ProtoSLAlgoAccess>();

}
