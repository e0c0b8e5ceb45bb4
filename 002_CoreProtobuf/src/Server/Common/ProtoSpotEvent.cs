/*
 * Reports a price update for one required symbol id. Every other scalar is optional and backed by
 * a nullable field, so a single event can carry any mix of bid, ask, timestamp and the daily open,
 * high and low. The tick bars travel as a repeated list that is always present and may be empty.
 * Log passes each optional member with its ShouldSerialize result, so unset members can be told
 * apart from zeros.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A new bid and/or ask of a symbol (prices in 1/100000 of a unit), possibly with the tick bars
    /// it completes and the day's open, high and low.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Ask:{Ask};Bid:{Bid};SymbolId:{SymbolId};Timestamp:{Timestamp}")]
    public class ProtoSpotEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_SPOT_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SPOT_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(3, Name = @"bid")]
        public long Bid
        {
            // Bid and Ask are separately optional. An event carrying only a new ask has Bid unset,
            // so Bid reads 0, ShouldSerializeBid is false and tag 3 is omitted; check the flag
            // before treating 0 as a price.
            get => __pbn__Bid.GetValueOrDefault();
            set => __pbn__Bid = value;
        }
        public bool ShouldSerializeBid() => __pbn__Bid != null;
        public void ResetBid() => __pbn__Bid = null;
        private long? __pbn__Bid;

        [ProtoMember(4, Name = @"ask")]
        public long Ask
        {
            get => __pbn__Ask.GetValueOrDefault();
            set => __pbn__Ask = value;
        }
        public bool ShouldSerializeAsk() => __pbn__Ask != null;
        public void ResetAsk() => __pbn__Ask = null;
        private long? __pbn__Ask;

        [ProtoMember(5, Name = @"timestamp")]
        public long Timestamp
        {
            // Optional here: an unset timestamp reads as 0 and tag 5 is omitted.
            get => __pbn__Timestamp.GetValueOrDefault();
            set => __pbn__Timestamp = value;
        }
        public bool ShouldSerializeTimestamp() => __pbn__Timestamp != null;
        public void ResetTimestamp() => __pbn__Timestamp = null;
        private long? __pbn__Timestamp;

        /// <summary>
        /// Never null. protobuf-net appends incoming bars to this list, and an event with no bars
        /// writes no tag 6.
        /// </summary>
        [ProtoMember(6, Name = @"tickbar")]
        public List<ProtoTickbar> Tickbar { get; } = new List<ProtoTickbar>();

        [ProtoMember(7, Name = @"dailyOpen")]
        public long DailyOpen
        {
            // DailyOpen, DailyHigh and DailyLow are independent optional values, so any subset may
            // be set. Each unset one reads as 0 and writes nothing.
            get => __pbn__DailyOpen.GetValueOrDefault();
            set => __pbn__DailyOpen = value;
        }
        public bool ShouldSerializeDailyOpen() => __pbn__DailyOpen != null;
        public void ResetDailyOpen() => __pbn__DailyOpen = null;
        private long? __pbn__DailyOpen;

        [ProtoMember(8, Name = @"dailyHigh")]
        public long DailyHigh
        {
            get => __pbn__DailyHigh.GetValueOrDefault();
            set => __pbn__DailyHigh = value;
        }
        public bool ShouldSerializeDailyHigh() => __pbn__DailyHigh != null;
        public void ResetDailyHigh() => __pbn__DailyHigh = null;
        private long? __pbn__DailyHigh;

        [ProtoMember(9, Name = @"dailyLow")]
        public long DailyLow
        {
            get => __pbn__DailyLow.GetValueOrDefault();
            set => __pbn__DailyLow = value;
        }
        public bool ShouldSerializeDailyLow() => __pbn__DailyLow != null;
        public void ResetDailyLow() => __pbn__DailyLow = null;
        private long? __pbn__DailyLow;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Every optional member passes its set flag, so an unset bid or daily value is not
            // logged as a real price of 0.
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Bid, ShouldSerializeBid(), nameof(Bid))
                .Property(Ask, ShouldSerializeAsk(), nameof(Ask))
                .TimestampProperty(Timestamp, ShouldSerializeTimestamp(), nameof(Timestamp))
                .ListProperty(Tickbar, nameof(Tickbar))
                .Property(DailyOpen, ShouldSerializeDailyOpen(), nameof(DailyOpen))
                .Property(DailyHigh, ShouldSerializeDailyHigh(), nameof(DailyHigh))
                .Property(DailyLow, ShouldSerializeDailyLow(), nameof(DailyLow));
        }
    }
}
