/*
 * Describes a protobuf-net message pairing an action with a trading account record, both required,
 * and logs both through ILoggableProtoObject.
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
    /// A trading account linked to the cTID was added, modified or removed.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Action:{Action};CtidTraderAccount:{CtidTraderAccount}")]
    public class ProtoCHTraderAccountUpdateEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_TRADER_ACCOUNT_UPDATE_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // Unset tag reads as the update event type, so this event identifies itself without
            // explicit setup.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_TRADER_ACCOUNT_UPDATE_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// IsRequired makes protobuf-net always write field 2, even when the action holds the
        /// enum's zero value.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"action")]
        public ProtoCHTraderAccountUpdateAction Action { get; set; }

        /// <summary>
        /// An auto-property with no default, so a newly built event holds null here until assigned.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"ctidTraderAccount")]
        public ProtoCHCtidTraderAccount CtidTraderAccount { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Action and the nested account are logged in that order; the payload type is not.
            builder.Property(Action, nameof(Action))
                .Property(CtidTraderAccount, nameof(CtidTraderAccount));
        }
    }
}
