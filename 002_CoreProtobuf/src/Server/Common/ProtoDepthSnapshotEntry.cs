/*
 * Holds one level of a price snapshot as a protobuf-net message. It has a required volume and an
 * optional bid and ask, whose nullable backing fields record which side was sent; Log passes those
 * flags with the values.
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
    /// One level of a price snapshot: a bid or an ask price in server quote format and its volume
    /// in cents.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Ask:{Ask};Bid:{Bid};Volume:{Volume}")]
    public class ProtoDepthSnapshotEntry : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps unknown wire fields so they are written back on re-serialisation.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Volume is required and in cents, so 150000 is 1500.00 units.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"volume")]
        public ulong Volume { get; set; }

        [ProtoMember(2, Name = @"bid")]
        public long Bid
        {
            // An unset bid reads as 0, and so does an unset ask; ShouldSerializeBid and
            // ShouldSerializeAsk show which side the entry holds.
            get => __pbn__Bid.GetValueOrDefault();
            set => __pbn__Bid = value;
        }
        public bool ShouldSerializeBid() => __pbn__Bid != null;
        public void ResetBid() => __pbn__Bid = null;
        private long? __pbn__Bid;

        [ProtoMember(3, Name = @"ask")]
        public long Ask
        {
            get => __pbn__Ask.GetValueOrDefault();
            set => __pbn__Ask = value;
        }
        public bool ShouldSerializeAsk() => __pbn__Ask != null;
        public void ResetAsk() => __pbn__Ask = null;
        private long? __pbn__Ask;

        public void Log(IProtoLogBuilder builder)
        {
            // Volume goes in unconditionally, and the two sides go with their set flags.
            builder.Property(Volume, nameof(Volume))
                .Property(Bid, ShouldSerializeBid(), nameof(Bid))
                .Property(Ask, ShouldSerializeAsk(), nameof(Ask));
        }
    }
}
