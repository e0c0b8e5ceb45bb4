/*
 * Event message with the same layout as the move request: payload type in field 1, book in field 2
 * and position ids in field 3, with the payload type defaulting to
 * PROTO_CS_V1_MOVE_POSITION_EVENT. The getter falls back to that default while the nullable
 * backing field is empty. ShouldSerializePayloadType keeps field 1 out of the output until
 * something assigns it.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;
using Timer = System.Timers.Timer;
using ProtoBuf.Meta;
using Core.Protobuf.Common;


namespace Core.Protobuf.Server.Common
{
  [global::ProtoBuf.ProtoContract()]
  [global::System.Diagnostics.DebuggerDisplay("Book:{Book};PayloadType:{PayloadType};PositionId:{PositionId}")]
  public class ProtoCSv1PositionMovedEvent : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_MOVE_POSITION_EVENT)]
    public ProtoCSPayloadType PayloadType
    {
      get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CS_V1_MOVE_POSITION_EVENT;
      set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default(ProtoCSPayloadType?);

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"book")]
    public ProtoBookType Book { get; set; } = ProtoBookType.BOOK_A;

    /// <summary>
    /// The ids are carried as repeated field 3; nothing is written for it while the array is null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name = @"positionId")]
    public long[] PositionId { get; set; }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
      builder.Property(Book, nameof(Book));
      // This call uses ListPropertyOptions.None, while the token request passes LogAll; that
      // option is the only setting given for how the id list is logged.
      builder.ListProperty(PositionId, nameof(PositionId), ListPropertyOptions.None);
    }


    uint IHasPayloadType.PayloadType { get => (uint)PayloadType; }
  }
}
