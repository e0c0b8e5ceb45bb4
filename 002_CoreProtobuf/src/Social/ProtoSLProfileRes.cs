/*
 * Response holding a single ProtoSLProfile and a payload type, serialized with protobuf-net and
 * logged as one property.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

[ProtoContract()]
[DebuggerDisplay("PayloadType:{PayloadType};Profile:{Profile}")]
public class ProtoSLProfileRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_PROFILE_RES)]
  public ProtoSocialPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_PROFILE_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  [ProtoMember(2, IsRequired = true, Name = @"profile")]
  public ProtoSLProfile Profile { get; set; }

  /// <summary>
  /// Hands the whole profile object to Property rather than logging its fields here.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) => builder.Property(Profile, nameof(Profile));

  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
