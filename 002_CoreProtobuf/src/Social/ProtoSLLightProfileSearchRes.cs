/*
 * Response to a light profile search, made of a payload type and a list of ProtoSLLightProfile
 * results, for protobuf-net serialization and logging.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;
using System.Collections.Generic;

namespace Core.Protobuf.Social;

[ProtoContract()]
[DebuggerDisplay("PayloadType:{PayloadType};Profile:{Profile}")]
public class ProtoSLLightProfileSearchRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_LIGHT_PROFILE_SEARCH_RES)]
  public ProtoSocialPayloadType PayloadType
  {
    // Unset reads as PROTO_SL_LIGHT_PROFILE_SEARCH_RES and is not written until assigned.
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_LIGHT_PROFILE_SEARCH_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  [ProtoMember(2, Name = @"profile")]
  public List<ProtoSLLightProfile> Profile { get; } = new List<ProtoSLLightProfile>();

  /// <summary>
  /// Passes ListPropertyOptions.None, where the algo access response passes LogAll.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) => builder.ListProperty(Profile, nameof(Profile), ListPropertyOptions.None);

  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
