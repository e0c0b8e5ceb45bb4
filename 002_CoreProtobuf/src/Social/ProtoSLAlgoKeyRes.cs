/*
 * Response message carrying the key as a string next to its payload type. As in the other
 * messages, a null backing field means the field is absent and is not written.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;

namespace Core.Protobuf.Social;

/// <summary>
/// Response with the key the user's algorithms are encrypted with.
/// </summary>
[ProtoContract()]
[DebuggerDisplay("Key:{Key};PayloadType:{PayloadType}")]
public class ProtoSLAlgoKeyRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_ALGO_KEY_RES)]
  public ProtoSocialPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ALGO_KEY_RES;
    set => __pbn__PayloadType = value;
  }
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  [ProtoMember(2, Name = @"key")]
  [global::System.ComponentModel.DefaultValue("")]
  public string Key
  {
    // Absent reads as an empty string, but ShouldSerializeKey still tells the two apart: a key
    // explicitly set to an empty string is written, while an unset one is not.
    get => __pbn__Key ?? "";
    set => __pbn__Key = value;
  }
  public bool ShouldSerializeKey() => __pbn__Key != null;
  public void ResetKey() => __pbn__Key = null;
  private string __pbn__Key;

  /// <summary>
  /// The key goes through SecureProperty rather than the plain Property call the other messages
  /// use.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder
      .SecureProperty(Key, ShouldSerializeKey(), nameof(Key));
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
