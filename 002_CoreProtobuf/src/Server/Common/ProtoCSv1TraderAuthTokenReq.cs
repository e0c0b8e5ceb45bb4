/*
 * Request message carrying a token, plant id, environment, application type and an optional list
 * of symbol ids. Field 1 holds a payload type that reads as PROTO_CS_V1_TRADER_TOKEN_AUTH_REQ
 * until it is set. Fields 2 to 5 are marked required and field 6 is repeated and may be absent.
 * Log is a public method here rather than an explicit interface member, so callers can invoke it
 * directly on the class.
 */
using Core.Protobuf.Common;
using ProtoBuf;


namespace Core.Protobuf.Server.Common
{
  [global::ProtoBuf.ProtoContract()]
  public class ProtoCSv1TraderAuthTokenReq : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_TRADER_TOKEN_AUTH_REQ)]
    public ProtoCSPayloadType PayloadType
    {
      get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CS_V1_TRADER_TOKEN_AUTH_REQ;
      set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCSPayloadType?);

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"token")]
    public string Token { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"plantId")]
    public string PlantId { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"environment")]
    public string Environment { get; set; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"applicationType")]
    public string ApplicationType { get; set; }

    [global::ProtoBuf.ProtoMember(6, Name = @"subscribedToSymbolId")]
    public long[] SubscribedToSymbolId { get; set; }

    uint IHasPayloadType.PayloadType { get => (uint)PayloadType; }

    public void Log(IProtoLogBuilder builder)
    {
      builder.Property(ApplicationType, nameof(ApplicationType));
      builder.Property(Environment, nameof(Environment));
      builder.Property(PlantId, nameof(PlantId));
      builder.ListProperty(SubscribedToSymbolId, nameof(SubscribedToSymbolId), ListPropertyOptions.LogAll);
      // Token is the only value sent through SecureProperty instead of Property; the other values
      // are logged in alphabetical order of name.
      builder.SecureProperty(Token, nameof(Token));
    }
  }
}
