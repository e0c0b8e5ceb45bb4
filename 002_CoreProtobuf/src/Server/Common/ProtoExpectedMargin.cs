/*
 * Holds the buy and sell margin for a volume or a stake as a protobuf-net message. The two margins
 * are required, while Volume and Stake are optional, with nullable backing fields that record
 * which one was sent. Log passes those set flags with the values.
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
    /// Margin that the given volume (or stake) would need on either side.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BuyMargin:{BuyMargin};SellMargin:{SellMargin};Stake:{Stake};Volume:{Volume}")]
    public class ProtoExpectedMargin : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps unknown wire fields so they are written back on re-serialisation.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"volume")]
        public long Volume
        {
            // An unset value reads as 0; ShouldSerializeVolume and ShouldSerializeStake show
            // whether the figure was given as a volume or as a stake.
            get => __pbn__Volume.GetValueOrDefault();
            set => __pbn__Volume = value;
        }
        public bool ShouldSerializeVolume() => __pbn__Volume != null;
        public void ResetVolume() => __pbn__Volume = null;
        private long? __pbn__Volume;

        /// <summary>
        /// Both margins are required, so a margin of 0 is still written.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"buyMargin")]
        public long BuyMargin { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"sellMargin")]
        public long SellMargin { get; set; }

        [ProtoMember(4, Name = @"stake")]
        public long Stake
        {
            get => __pbn__Stake.GetValueOrDefault();
            set => __pbn__Stake = value;
        }
        public bool ShouldSerializeStake() => __pbn__Stake != null;
        public void ResetStake() => __pbn__Stake = null;
        private long? __pbn__Stake;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Volume, ShouldSerializeVolume(), nameof(Volume))
                .Property(BuyMargin, nameof(BuyMargin))
                .Property(SellMargin, nameof(SellMargin))
                .Property(Stake, ShouldSerializeStake(), nameof(Stake));
        }
    }
}
