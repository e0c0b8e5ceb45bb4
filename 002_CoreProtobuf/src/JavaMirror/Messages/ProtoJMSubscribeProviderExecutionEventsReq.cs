/*
 * Defines the request that names one strategy provider by StrategyProviderId. PayloadType falls
 * back to the fixed request value and is serialized only once set. IHasPayloadType turns it into a
 * uint for routing. Log records only the provider id, so the payload type never appears in log
 * output.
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
    /// Subscribes to the trading execution events of a strategy provider.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("StrategyProviderId:{StrategyProviderId}")]
    public class ProtoJMSubscribeProviderExecutionEventsReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_SUBSCRIBE_PROVIDER_EXECUTION_EVENTS_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_SUBSCRIBE_PROVIDER_EXECUTION_EVENTS_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// IsRequired makes protobuf-net write the id even when it is 0, so the receiver always
        /// gets a value. The DebuggerDisplay above shows it.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"strategyProviderId")]
        public long StrategyProviderId { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(StrategyProviderId, nameof(StrategyProviderId));
        }
    }
}
