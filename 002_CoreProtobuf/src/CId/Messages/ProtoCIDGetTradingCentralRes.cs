/*
 * Defines the protobuf-net response that holds a repeated list of data entries under tag 2 and a
 * payload type code under tag 1. The payload type reports the response code when never assigned.
 * Unknown fields go to an extension object created on demand.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
public class ProtoCIDGetTradingCentralRes : IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_GET_TRADING_CENTRAL_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_TRADING_CENTRAL_RES;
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

    [ProtoMember(2, Name = "data")]
    public List<ProtoCIDTradingCentral> Data { get; } = new List<ProtoCIDTradingCentral>();

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    public void Log(IProtoLogBuilder protoLogger)
    {
        // This list is logged with LogAll, while the other lists in these messages use None. What
        // each option changes is decided by the builder.
        protoLogger.ListProperty(Data, nameof(Data), ListPropertyOptions.LogAll);
    }
}
