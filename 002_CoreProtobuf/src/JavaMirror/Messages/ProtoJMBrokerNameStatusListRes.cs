/*
 * Carries the response listing broker name status entries, serialized by protobuf-net as a payload
 * type tag in field 1 and repeated ProtoJMBrokerNameStatus items in field 2. Fields this class
 * does not map are kept in extension data. The log builder receives only the list, and
 * IHasPayloadType exposes the tag as a number.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;

using Core.Protobuf.Common;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay("BrokerNameStatus:{BrokerNameStatus};PayloadType:{PayloadType}")]
public class ProtoJMBrokerNameStatusListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.JM_BROKER_NAME_STATUS_LIST_RES)]
    public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.JM_BROKER_NAME_STATUS_LIST_RES); set => __pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCHPayloadType? __pbn__PayloadType;

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        => builder.ListProperty(BrokerNameStatus, nameof(BrokerNameStatus));

    uint IHasPayloadType.PayloadType => (uint)PayloadType;


    [ProtoMember(2, Name = "brokerNameStatus")]
    public List<ProtoJMBrokerNameStatus> BrokerNameStatus { get; } = new List<ProtoJMBrokerNameStatus>();
}
