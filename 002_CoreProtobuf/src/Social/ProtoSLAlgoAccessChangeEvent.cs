/*
 * Carries a social-side event with a ProtoSocialPayloadType code, a list of algorithm access
 * entries and a reason. The serializer fills Access in place. Reason keeps a nullable backing
 * value and reads as REDEEMED when none was sent.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;
using System.Collections.Generic;

namespace Core.Protobuf.Social;

/// <summary>
/// Event sent when the user's access to algorithms changes; Access is the whole new list, empty
/// when every access was revoked.
/// </summary>
[ProtoContract()]
[DebuggerDisplay("Access:{Access};Reason:{Reason};PayloadType:{PayloadType}")]
public class ProtoSLAlgoAccessChangeEvent : ILoggableProtoObject, IExtensible, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  /// <summary>
  /// Logs only Access, with the LogAll option; PayloadType and Reason are not logged.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder
      .ListProperty(Access, nameof(Access), ListPropertyOptions.LogAll);

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_ALGO_ACCESS_CHANGE_EVENT)]
  public ProtoSocialPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ALGO_ACCESS_CHANGE_EVENT;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;
  /// <summary>
  /// The code comes from the social enum, unlike the ProtoCSPayloadType messages, but
  /// IHasPayloadType callers get it as the same kind of uint.
  /// </summary>
  uint IHasPayloadType.PayloadType => (uint)PayloadType;

  [ProtoMember(2, Name = @"access")]
  public List<ProtoSLAlgoAccess> Access { get; } = new List<ProtoSLAlgoAccess>();

  [ProtoMember(3, Name = @"reason")]
  public ProtoSLAlgoAccessChangeReason Reason
  {
    // No DefaultValue attribute is given, so REDEEMED is only this getter's fallback.
    // ShouldSerializeReason shows whether a reason was actually received.
    get => __pbn__Reason ?? ProtoSLAlgoAccessChangeReason.REDEEMED;
    set => __pbn__Reason = value;
  }
  public bool ShouldSerializeReason() => __pbn__Reason != null;
  public void ResetReason() => __pbn__Reason = null;
  private ProtoSLAlgoAccessChangeReason? __pbn__Reason;
}
