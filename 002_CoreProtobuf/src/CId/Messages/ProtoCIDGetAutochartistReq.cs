/*
 * Defines a protobuf-net request message with a payload type code, a count, a broker name, and
 * repeated symbol and type lists. The optional scalars sit in nullable backing fields. Their
 * getters return a fallback when unset, and the ShouldSerialize and Reset methods tell the
 * serializer whether a value was ever assigned. Wire fields this contract does not describe are
 * held in an extension object that is created when first needed. The logging hook reports the
 * broker name, the count and both lists.
 */
using Core.Protobuf.CId;
using Core.Protobuf.Common;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages;

[ProtoContract]
[DebuggerDisplay("BrokerName:{BrokerName};Count:{Count};PayloadType:{PayloadType};Symbol:{Symbol};Type:{Type}")]
public class ProtoCIDGetAutochartistReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    /// <summary>
    /// Holds wire fields this contract does not describe, so they survive a read-then-write round
    /// trip. GetExtensionObject creates it on demand when createIfMissing is true.
    /// </summary>
    private IExtension __pbn__extensionData;

    [ProtoMember(1, Name = "payloadType")]
    [System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_GET_AUTO_CHART_LIST_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get
        {
            // An instance that never had PayloadType set still reports the request code.
            // ShouldSerializePayloadType returns false in that case, so field 1 is left off the
            // wire.
            return __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_AUTO_CHART_LIST_REQ;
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

    [ProtoMember(4, Name = "count")]
    public long Count
    {
        get
        {
            return __pbn__Count ?? default(long);
        }
        set
        {
            __pbn__Count = value;
        }
    }

    public bool ShouldSerializeCount()
    {
        return __pbn__Count != null;
    }

    public void ResetCount()
    {
        __pbn__Count = null;
    }

    private long? __pbn__Count;

    [ProtoMember(5, Name = "brokerName")]
    [System.ComponentModel.DefaultValue("")]
    public string BrokerName
    {
        get
        {
            return __pbn__BrokerName ?? "";
        }
        set
        {
            __pbn__BrokerName = value;
        }
    }

    public bool ShouldSerializeBrokerName()
    {
        return __pbn__BrokerName != null;
    }

    public void ResetBrokerName()
    {
        __pbn__BrokerName = null;
    }

    private string __pbn__BrokerName;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
        return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Get-only and created empty, so it is never null. Deserialising appends elements to it, and
    /// an empty list writes nothing for tag 2.
    /// </summary>
    [ProtoMember(2, Name = "symbol")]
    public List<string> Symbol { get; } = new List<string>();

    [ProtoMember(3, Name = "type")]
    public List<ProtoCIDAutochartistType> Type { get; } = new List<ProtoCIDAutochartistType>();

    /// <summary>
    /// Each scalar is passed with its ShouldSerialize result, so the builder can tell an assigned
    /// value from a fallback. PayloadType is not logged.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder.Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
            .Property(Count, ShouldSerializeCount(), nameof(Count))
            .ListProperty(Symbol, nameof(Symbol), ListPropertyOptions.None)
            .ListProperty(Type, nameof(Type), ListPropertyOptions.None);
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
