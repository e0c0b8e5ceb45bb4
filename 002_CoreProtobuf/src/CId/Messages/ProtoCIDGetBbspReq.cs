/*
 * Protobuf-net request holding its payload type, a broker name and a repeated list of symbol
 * strings. The payload type and broker name are optional fields that fall back to a default when
 * unset. The symbol list is always present and is empty when none were sent. Log reports the
 * broker name together with whether it was set, followed by the symbol list.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Request for the trading signals of some symbols (by their signal alias) for a broker.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName}")]
    public class ProtoCIDGetBbspReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_BBSP_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_BBSP_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerName")]
        [DefaultValue("")]
        public string BrokerName
        {
            // A null backing field means the name was never set. It still reads as an empty
            // string, matching the DefaultValue attribute.
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        [ProtoMember(3, Name = @"symbol")]
        public List<string> Symbol { get; } = new List<string>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
                .ListProperty(Symbol, nameof(Symbol));
        }
    }
}
