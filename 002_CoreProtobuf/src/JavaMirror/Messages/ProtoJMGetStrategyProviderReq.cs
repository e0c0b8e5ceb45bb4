/*
 * A request message that names one strategy provider by its numeric id. Besides the payload tag it
 * holds a single required long, and it can describe itself to a log builder and to the debugger.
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
    /// Request for one strategy provider by id; an unknown id answers with an error.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("StrategyProviderId:{StrategyProviderId}")]
    public class ProtoJMGetStrategyProviderReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_STRATEGY_PROVIDER_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_STRATEGY_PROVIDER_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Because the field is required, the serializer writes it even when it is 0. A caller that
        /// never sets an id sends 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"strategyProviderId")]
        public long StrategyProviderId { get; set; }

        /// <summary>
        /// Gives the tag's wire number to routing code that works with IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs only the id; the payload tag is left out of the log record.
            builder.Property(StrategyProviderId, nameof(StrategyProviderId));
        }
    }
}
