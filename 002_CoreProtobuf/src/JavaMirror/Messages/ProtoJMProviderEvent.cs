/*
 * Event pairing an update action with the full ProtoJMStrategyProvider it applies to. Both travel
 * as required fields after the optional payload type, and Log writes them to a builder in that
 * order.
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
    /// A strategy provider was created, deleted or changed.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Action:{Action};StrategyProvider:{StrategyProvider}")]
    public class ProtoJMProviderEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_PROVIDER_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // The fallback keeps the type readable when field 1 is absent; only an explicit set
            // makes ShouldSerializePayloadType true.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_PROVIDER_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required enum, so it is written even when its value is zero.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"action")]
        public ProtoCHStrategyProviderUpdateAction Action { get; set; }

        /// <summary>
        /// Nested message that stays null until assigned, since nothing in this class creates it.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"strategyProvider")]
        public ProtoJMStrategyProvider StrategyProvider { get; set; }

        /// <summary>
        /// Casts the enum for interface-level callers.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Action, nameof(Action))
                .Property(StrategyProvider, nameof(StrategyProvider));
        }
    }
}
