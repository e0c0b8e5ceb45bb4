/*
 * Describes a trader's introducing broker status as a protobuf-net message. The trader id is
 * required, the ranks arrive in a get-only list, and the current rank id and monthly volume are
 * optional, with presence kept in nullable backing fields. Log prints the id, the rank list and
 * the optional fields with their ShouldSerialize results.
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
    /// The partner (introducing broker) status of a trader: every rank, the current one and this
    /// month's volume.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("MonthlyVolumeInUsd:{MonthlyVolumeInUsd};RankId:{RankId};TraderId:{TraderId}")]
    public class ProtoIntroducingBroker : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderId")]
        public long TraderId { get; set; }

        /// <summary>
        /// Never null. Deserialization appends to it, and an empty list writes no field 2.
        /// </summary>
        [ProtoMember(2, Name = @"rank")]
        public List<ProtoTraderRank> Rank { get; } = new List<ProtoTraderRank>();

        [ProtoMember(3, Name = @"rankId")]
        public int RankId
        {
            // Absent reads 0. ShouldSerializeRankId tells an unset rank from one set to 0.
            get => __pbn__RankId.GetValueOrDefault();
            set => __pbn__RankId = value;
        }
        public bool ShouldSerializeRankId() => __pbn__RankId != null;
        public void ResetRankId() => __pbn__RankId = null;
        private int? __pbn__RankId;

        /// <summary>
        /// In USD cents.
        /// </summary>
        [ProtoMember(4, Name = @"monthlyVolumeInUsd")]
        public long MonthlyVolumeInUsd
        {
            // Example: 2500000 means 25000.00 USD. Absent reads 0, so check
            // ShouldSerializeMonthlyVolumeInUsd before treating 0 as real.
            get => __pbn__MonthlyVolumeInUsd.GetValueOrDefault();
            set => __pbn__MonthlyVolumeInUsd = value;
        }
        public bool ShouldSerializeMonthlyVolumeInUsd() => __pbn__MonthlyVolumeInUsd != null;
        public void ResetMonthlyVolumeInUsd() => __pbn__MonthlyVolumeInUsd = null;
        private long? __pbn__MonthlyVolumeInUsd;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(TraderId, nameof(TraderId))
                .ListProperty(Rank, nameof(Rank))
                .Property(RankId, ShouldSerializeRankId(), nameof(RankId))
                .Property(MonthlyVolumeInUsd, ShouldSerializeMonthlyVolumeInUsd(), nameof(MonthlyVolumeInUsd));
        }
    }
}
