/*
 * Defines the protobuf-net response that returns a repeated application list under tag 2, an
 * optional total count under tag 3 and a payload type code. The count and payload type keep
 * nullable backing fields with ShouldSerialize and Reset methods, so unset values read as 0 or the
 * response code and are not written. The list is get-only and starts empty.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay("Application:{Application};PayloadType:{PayloadType};TotalCount:{TotalCount}")]
public class ProtoCIDManagerOpenAPIAppListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_MANAGER_OPENAPI_APP_LIST_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_MANAGER_OPENAPI_APP_LIST_RES;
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
    /// Declared ahead of Application but carries tag 3. The tag numbers, not declaration order,
    /// identify fields on the wire.
    /// </summary>
    [ProtoMember(3, Name = "totalCount")]
    public int TotalCount
    {
        get
        {
            return __pbn__TotalCount ?? default(int);
        }
        set
        {
            __pbn__TotalCount = value;
        }
    }

    public bool ShouldSerializeTotalCount()
    {
        return __pbn__TotalCount != null;
    }

    public void ResetTotalCount()
    {
        __pbn__TotalCount = null;
    }

    private int? __pbn__TotalCount;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    [ProtoMember(2, Name = "application")]
    public List<ProtoCIDOpenAPIApp> Application { get; } = new List<ProtoCIDOpenAPIApp>();

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // The count is logged with its presence flag, so an omitted count can be told apart from
        // an explicit 0.
        builder.ListProperty(Application, nameof(Application), ListPropertyOptions.None)
            .Property(TotalCount, ShouldSerializeTotalCount(), nameof(TotalCount));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
