/*
 * An event that announces a changed margin call for one account. It wraps a ProtoCHMarginCall
 * beside the account id, carries its own payload type for routing, and logs the account id and the
 * nested record through the builder.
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
    /// A margin call setting of an account changed (in another session or by the server).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("CtidTraderAccountId:{CtidTraderAccountId};MarginCall:{MarginCall}")]
    public class ProtoCHMarginCallUpdateEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps wire fields this class does not map so that they survive re-serialization.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_MARGIN_CALL_UPDATE_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // Reads as CH_MARGIN_CALL_UPDATE_EVENT until set. Field 1 is written only after an
            // explicit assignment.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_MARGIN_CALL_UPDATE_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        /// <summary>
        /// A required nested message, written as field 3 with its own field numbering inside.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"marginCall")]
        public ProtoCHMarginCall MarginCall { get; set; }

        /// <summary>
        /// Exposes the payload type as a uint for code that dispatches by number.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// The nested MarginCall is handed to the builder as a single value. Only the two required
        /// fields are logged, so no presence flags are passed.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(MarginCall, nameof(MarginCall));
        }
    }
}
