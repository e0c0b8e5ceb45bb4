/*
 * Holds a position's closing figures for history lists: entry price, profit, swap, commission, a
 * MoneyDigits value and two optional closed amounts. Required fields are always written.
 * ClosedVolume and ClosedStake sit in nullable backing fields, so protobuf-net writes them only
 * when set, through their ShouldSerialize methods. Log emits every field and passes presence flags
 * for the two optional ones.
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
    /// The short form of ProtoClosePositionDetail that history lists carry.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ClosedStake:{ClosedStake};ClosedVolume:{ClosedVolume};Commission:{Commission};EntryPrice:{EntryPrice};MoneyDigits:{MoneyDigits};Profit:{Profit};Swap:{Swap}")]
    public class ProtoLightClosePositionDetail : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required members (1 to 4 and 7) are written even when 0, because IsRequired stops
        /// protobuf-net from skipping default values.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"entryPrice")]
        public double EntryPrice { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"profit")]
        public long Profit { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"swap")]
        public long Swap { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"commission")]
        public long Commission { get; set; }

        [ProtoMember(5, Name = @"closedVolume")]
        public long ClosedVolume
        {
            // Reads 0 when field 5 is absent, so a 0 here may mean unset;
            // ShouldSerializeClosedVolume tells the two cases apart.
            get => __pbn__ClosedVolume.GetValueOrDefault();
            set => __pbn__ClosedVolume = value;
        }
        public bool ShouldSerializeClosedVolume() => __pbn__ClosedVolume != null;
        /// <summary>
        /// Clearing the backing field makes the property read 0 and drops field 5 from the output.
        /// </summary>
        public void ResetClosedVolume() => __pbn__ClosedVolume = null;
        private long? __pbn__ClosedVolume;

        [ProtoMember(6, Name = @"closedStake")]
        public long ClosedStake
        {
            // Follows the same pattern as ClosedVolume, for field 6.
            get => __pbn__ClosedStake.GetValueOrDefault();
            set => __pbn__ClosedStake = value;
        }
        public bool ShouldSerializeClosedStake() => __pbn__ClosedStake != null;
        public void ResetClosedStake() => __pbn__ClosedStake = null;
        private long? __pbn__ClosedStake;

        [ProtoMember(7, IsRequired = true, Name = @"moneyDigits")]
        public uint MoneyDigits { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(EntryPrice, nameof(EntryPrice))
                .Property(Profit, nameof(Profit))
                .Property(Swap, nameof(Swap))
                .Property(Commission, nameof(Commission))
                .Property(ClosedVolume, ShouldSerializeClosedVolume(), nameof(ClosedVolume))
                .Property(ClosedStake, ShouldSerializeClosedStake(), nameof(ClosedStake))
                .Property(MoneyDigits, nameof(MoneyDigits));
        }
    }
}
