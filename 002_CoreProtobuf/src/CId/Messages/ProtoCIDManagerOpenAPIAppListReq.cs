/*
 * Defines a protobuf-net request that carries CreatedFrom, CreatedTo, Status, Limit and Skip
 * values, plus a payload type code. Every member is optional and stored in a nullable backing
 * field. Each getter returns a fallback when unset, and each ShouldSerialize method keeps an unset
 * member off the wire. The Reset methods return a member to that unset state. The Log method
 * passes each member's presence flag along with its value.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay("CreatedFrom:{CreatedFrom};CreatedTo:{CreatedTo};Limit:{Limit};PayloadType:{PayloadType};Skip:{Skip};Status:{Status}")]
public class ProtoCIDManagerOpenAPIAppListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_MANAGER_OPENAPI_APP_LIST_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_MANAGER_OPENAPI_APP_LIST_REQ;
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
    /// A long with no stated unit. If unset, it reads as 0 and is omitted, while an explicit 0 is
    /// written, so the two reach the receiver differently.
    /// </summary>
    [ProtoMember(2, Name = "createdFrom")]
    public long CreatedFrom
    {
        get
        {
            return __pbn__CreatedFrom ?? default(long);
        }
        set
        {
            __pbn__CreatedFrom = value;
        }
    }

    public bool ShouldSerializeCreatedFrom()
    {
        return __pbn__CreatedFrom != null;
    }

    public void ResetCreatedFrom()
    {
        __pbn__CreatedFrom = null;
    }

    private long? __pbn__CreatedFrom;

    [ProtoMember(3, Name = "createdTo")]
    public long CreatedTo
    {
        get
        {
            return __pbn__CreatedTo ?? default(long);
        }
        set
        {
            __pbn__CreatedTo = value;
        }
    }

    public bool ShouldSerializeCreatedTo()
    {
        return __pbn__CreatedTo != null;
    }

    public void ResetCreatedTo()
    {
        __pbn__CreatedTo = null;
    }

    private long? __pbn__CreatedTo;

    /// <summary>
    /// When unset, the getter returns OA_CLIENT_STATUS_SUBMITTED but nothing is sent for tag 4, so
    /// a receiver reading this contract sees the same fallback. Calling ResetStatus after a set
    /// restores that state.
    /// </summary>
    [ProtoMember(4, Name = "status")]
    [System.ComponentModel.DefaultValue(ProtoCIDOAClientStatus.OA_CLIENT_STATUS_SUBMITTED)]
    public ProtoCIDOAClientStatus Status
    {
        get
        {
            return __pbn__Status ?? ProtoCIDOAClientStatus.OA_CLIENT_STATUS_SUBMITTED;
        }
        set
        {
            __pbn__Status = value;
        }
    }

    public bool ShouldSerializeStatus()
    {
        return __pbn__Status != null;
    }

    public void ResetStatus()
    {
        __pbn__Status = null;
    }

    private ProtoCIDOAClientStatus? __pbn__Status;

    [ProtoMember(5, Name = "limit")]
    public int Limit
    {
        get
        {
            return __pbn__Limit ?? default(int);
        }
        set
        {
            __pbn__Limit = value;
        }
    }

    public bool ShouldSerializeLimit()
    {
        return __pbn__Limit != null;
    }

    public void ResetLimit()
    {
        __pbn__Limit = null;
    }

    private int? __pbn__Limit;

    /// <summary>
    /// Example: assigning Skip = 0 makes ShouldSerializeSkip true and writes tag 6 with 0. If it
    /// was never assigned, or after ResetSkip, the getter still gives 0 but tag 6 is omitted.
    /// </summary>
    [ProtoMember(6, Name = "skip")]
    public int Skip
    {
        get
        {
            return __pbn__Skip ?? default(int);
        }
        set
        {
            __pbn__Skip = value;
        }
    }

    public bool ShouldSerializeSkip()
    {
        return __pbn__Skip != null;
    }

    public void ResetSkip()
    {
        __pbn__Skip = null;
    }

    private int? __pbn__Skip;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // Each Property call receives the member's presence flag, so fallback values can be told
        // apart from assigned ones. PayloadType is not passed.
        builder.Property(CreatedFrom, ShouldSerializeCreatedFrom(), nameof(CreatedFrom))
                    .Property(CreatedTo, ShouldSerializeCreatedTo(), nameof(CreatedTo))
                    .Property(Limit, ShouldSerializeLimit(), nameof(Limit))
                    .Property(Skip, ShouldSerializeSkip(), nameof(Skip))
                    .Property(Status, ShouldSerializeStatus(), nameof(Status));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
