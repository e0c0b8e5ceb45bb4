/*
 * Defines a protobuf-net request with a repeated symbol list, required type, term, culture and
 * broker name fields, and a payload type code. The required members are plain auto-properties
 * written on every serialisation. The symbol list is get-only and starts empty. The payload type
 * uses a nullable backing field, so it falls back to the request code when unset.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
public class ProtoCIDGetTradingCentralReq : IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_GET_TRADING_CENTRAL_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_TRADING_CENTRAL_REQ;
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
    /// Declared before Type but numbered 3. Tag numbers, not member order, identify each field on
    /// the wire, so renumbering breaks compatibility with peers that read this contract.
    /// </summary>
    [ProtoMember(3, Name = "symbol")]
	public List<string> Symbol { get; } = new List<string>();

	[ProtoMember(2, IsRequired = true, Name = "type")]
    public ProtoCIDTradingCentralType Type { get; set; }

    [ProtoMember(4, IsRequired = true, Name = "term")]
    public ProtoCIDAnalyticalDataTargetTerm Term { get; set; }

    [ProtoMember(5, IsRequired = true, Name = "culture")]
    public string Culture { get; set; }

    [ProtoMember(6, IsRequired = true, Name = "brokerName")]
    public string BrokerName { get; set; }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger.Property(Term, nameof(Term))
            .Property(Culture, nameof(Culture))
            .Property(BrokerName, nameof(BrokerName))
            .ListProperty(Symbol, nameof(Symbol), ListPropertyOptions.None);
    }
}
