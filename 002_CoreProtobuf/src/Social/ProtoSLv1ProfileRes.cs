/*
 * Response that carries a list of ProtoSLv1Profile entries under a payload type, for protobuf-net
 * serialization and logging.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;
using System.Collections.Generic;

namespace Core.Protobuf.Social;

[ProtoContract()]
[DebuggerDisplay("PayloadType:{PayloadType};Profile:{Profile}")]
public class ProtoSLv1ProfileRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_V1_PROFILE_RES)]
  public ProtoSocialPayloadType PayloadType
  {
    // Unset reads as PROTO_V1_PROFILE_RES and is written only once assigned.
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_V1_PROFILE_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  [ProtoMember(2, Name = @"profile")]
  public List<ProtoSLv1Profile> Profile { get; } = new List<ProtoSLv1Profile>();

  /// <summary>
  /// Logs the list with ListPropertyOptions.None, as the light search response does.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) => builder.ListProperty(Profile, nameof(Profile), ListPropertyOptions.None);
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
