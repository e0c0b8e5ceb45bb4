/*
 * Describes one order-book level as a protobuf-net message. The id and size are required, while
 * the bid, ask and fractional size are optional, with nullable backing fields that record whether
 * each was sent; Log passes those flags on.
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
    /// One level of the order book. Bid or Ask is set (1/100000 of a unit); FractionalSize adds
    /// hundredths to Size.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Ask:{Ask};Bid:{Bid};FractionalSize:{FractionalSize};Id:{Id};Size:{Size}")]
    public class ProtoDepthQuote : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ProtoDepthEvent removes levels by ids of this same ulong type.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public ulong Id { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"size")]
        public ulong Size { get; set; }

        [ProtoMember(3, Name = @"bid")]
        public long Bid
        {
            // An unset side reads as 0, so use ShouldSerializeBid and ShouldSerializeAsk to tell
            // which side this level is on. A bid of 1.23456 is sent as 123456.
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

        [ProtoMember(5, Name = @"fractionalSize")]
        public ulong FractionalSize
        {
            // An unset value reads as 0 and adds nothing: Size 5 with FractionalSize 25 is 5.25,
            // and Size 5 with it unset is 5.
            get => __pbn__FractionalSize.GetValueOrDefault();
            set => __pbn__FractionalSize = value;
        }
        public bool ShouldSerializeFractionalSize() => __pbn__FractionalSize != null;
        public void ResetFractionalSize() => __pbn__FractionalSize = null;
        private ulong? __pbn__FractionalSize;

        public void Log(IProtoLogBuilder builder)
        {
            // Size and FractionalSize are logged separately; the builder is never given the
            // combined amount.
            builder.Property(Id, nameof(Id))
                .Property(Size, nameof(Size))
                .Property(Bid, ShouldSerializeBid(), nameof(Bid))
                .Property(Ask, ShouldSerializeAsk(), nameof(Ask))
                .Property(FractionalSize, ShouldSerializeFractionalSize(), nameof(FractionalSize));
        }
    }
}
