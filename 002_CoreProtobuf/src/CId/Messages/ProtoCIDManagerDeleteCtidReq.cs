/*
 * Defines a protobuf-net request that carries one required user identifier under tag 2 and a
 * payload type code under tag 1. The identifier is a plain long written every time, so an
 * unassigned instance sends zero. The payload type falls back to the request code and is written
 * only once set.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};UserId:{UserId}")]
public class ProtoCIDManagerDeleteCtidReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_MANAGER_DELETE_CTID_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_MANAGER_DELETE_CTID_REQ;
        }
        set
        {
            __pbn__PayloadType = value;
        }
    }

    public bool ShouldSerializePayloadType()
    {
        return __pbn__PayloadType != null;
    }

    public void ResetPayloadType()
    {
        __pbn__PayloadType = null;
    }

    private ProtoCHPayloadType? __pbn__PayloadType;

    /// <summary>
    /// There is no presence tracking, so a missing assignment cannot be told apart from an explicit
    /// zero.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = "userId")]
    public long UserId { get; set; }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder.Property(UserId, nameof(UserId));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
