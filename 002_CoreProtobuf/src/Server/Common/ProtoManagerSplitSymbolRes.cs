/*
 * Reply to the symbol split request; it holds only field 1, the payload type, which reads as
 * PROTO_MANAGER_SPLIT_SYMBOL_RES until it is assigned.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Timers;
using Timer = System.Timers.Timer;
using ProtoBuf.Meta;
using Core.Protobuf.Common;


namespace Core.Protobuf.Server.Common
{
  [global::ProtoBuf.ProtoContract()]
  public class ProtoManagerSplitSymbolRes : global::ProtoBuf.IExtensible, IHasPayloadType
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    /// <summary>
    /// When createIfMissing is true, this lazily creates storage for fields protobuf-net does not
    /// recognise, so they survive a read-then-write round trip.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_SPLIT_SYMBOL_RES)]
    public ProtoCSPayloadType PayloadType
    {
      get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_SPLIT_SYMBOL_RES;
      set => __pbn__PayloadType = value;
    }
    /// <summary>
    /// False until PayloadType is assigned, so a reply left at its defaults serializes to an empty
    /// message.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCSPayloadType?);


    uint IHasPayloadType.PayloadType { get => (uint)PayloadType; }
  }
}
