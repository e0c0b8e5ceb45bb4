/*
 * An event that reports a change to one account's price alert. It holds the account id, the full
 * nested ProtoCHPriceAlert and an action value, all required. IHasPayloadType gives the event's
 * code as a uint, and Log passes all three fields to the builder.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("Action:{Action};CtidTraderAccountId:{CtidTraderAccountId};PriceAlert:{PriceAlert}")]
    public class ProtoCHPriceAlertUpdateEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps unrecognized wire fields so that rewriting the event preserves them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_PRICE_ALERT_UPDATE_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // CH_PRICE_ALERT_UPDATE_EVENT is returned while the field is unset, and field 1 is
            // written only after a set.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_PRICE_ALERT_UPDATE_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        /// <summary>
        /// The nested alert is written as field 3. Its own optional fields keep their presence
        /// state inside it.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"priceAlert")]
        public ProtoCHPriceAlert PriceAlert { get; set; }

        /// <summary>
        /// A required enum, written even when it holds 0.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"action")]
        public ProtoCHNotificationSubscriptionUpdateAction Action { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// The nested PriceAlert is passed to the builder as a single value next to the account id
        /// and the action.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(PriceAlert, nameof(PriceAlert))
                .Property(Action, nameof(Action));
        }
    }
}
