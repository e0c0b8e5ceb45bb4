/*
 * Defines the protobuf-net response that reports, through an optional flag, whether the deletion
 * took place, along with a payload type code. Both members keep nullable backing fields. Their
 * getters return a fallback (false, or the response code), and the ShouldSerialize methods decide
 * whether tags 1 and 2 are written.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay("CTIDWasDeleted:{CTIDWasDeleted};PayloadType:{PayloadType}")]
public class ProtoCIDManagerDeleteCtidRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_MANAGER_DELETE_CTID_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_MANAGER_DELETE_CTID_RES;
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

    [ProtoMember(2, Name = "cTIDWasDeleted")]
    public bool CTIDWasDeleted
    {
        get
        {
            // A reply whose tag 2 was never set reads as false, the same as an explicit false.
            // Check ShouldSerializeCTIDWasDeleted when the two must be told apart.
            return __pbn__CTIDWasDeleted ?? default(bool);
        }
        set
        {
            __pbn__CTIDWasDeleted = value;
        }
    }

    public bool ShouldSerializeCTIDWasDeleted()
    {
        return __pbn__CTIDWasDeleted != null;
    }

    public void ResetCTIDWasDeleted()
    {
        __pbn__CTIDWasDeleted = null;
    }

    private bool? __pbn__CTIDWasDeleted;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // Passes the presence flag so the log can show whether the value was actually set.
        builder.Property(CTIDWasDeleted, ShouldSerializeCTIDWasDeleted(), nameof(CTIDWasDeleted));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
