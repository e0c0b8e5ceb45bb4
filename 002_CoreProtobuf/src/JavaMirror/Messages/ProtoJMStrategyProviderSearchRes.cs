/*
 * Defines the response that returns a list of ProtoJMStrategyProvider entries in field 2, marked
 * with a payload type so a dispatcher can recognise it through IHasPayloadType. The payload type
 * sits in a nullable backing field. It reads back as the fixed response value when unset and is
 * written only after being set. Log passes just the provider list to the builder.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Response to ProtoJMStrategyProviderSearchReq, in the requested order.
    /// </summary>
    [ProtoContract()]
    public class ProtoJMStrategyProviderSearchRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps fields this contract does not know when a message is read, so they can be written
        /// back out instead of dropped.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_STRATEGY_PROVIDER_SEARCH_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_STRATEGY_PROVIDER_SEARCH_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and never null: deserialization appends into this list, and an empty list puts
        /// nothing on the wire.
        /// </summary>
        [ProtoMember(2, Name = @"strategyProviderRoi")]
        public List<ProtoJMStrategyProvider> StrategyProviderRoi { get; } = new List<ProtoJMStrategyProvider>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(StrategyProviderRoi, nameof(StrategyProviderRoi));
        }
    }
}
