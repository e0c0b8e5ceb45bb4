/*
 * Carries the commissions received by one strategy provider account as a protobuf-net contract,
 * together with a log dump of its fields. Only TraderLogin is required; every other field,
 * StrategyProviderId included, keeps a nullable backing value whose getter returns 0 or "" when
 * unset. protobuf-net calls the matching ShouldSerialize methods by name to leave unset fields out
 * of the output, and the Reset methods return a field to that unset state. Log follows the tag
 * order and hands presence flags along with the numeric values.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Payload of a commissions-received record of a strategy provider account. Money is scaled by MoneyDigits.
    /// </summary>
    [ProtoContract()]
    public class ProtoReceivedCommissionsItem : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// Keeps unknown-tag fields from incoming data so that a copy serialized again still
        /// carries them; the store is created only when createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        /// <summary>
        /// Money value scaled by MoneyDigits: 2500 with MoneyDigits 2 means 25.00, and with
        /// MoneyDigits unset the stored 2500 is taken as it stands.
        /// </summary>
        private long? __pbn__TotalFee;
        [ProtoMember(2, Name = @"totalFee")]
        public long TotalFee
        {
            get => __pbn__TotalFee.GetValueOrDefault();
            set => __pbn__TotalFee = value;
        }
        public bool ShouldSerializeTotalFee() => __pbn__TotalFee != null;
        public void ResetTotalFee() => __pbn__TotalFee = null;

        /// <summary>
        /// Absent and empty both read back as "", so test ShouldSerializeBalanceHistoryId when the
        /// difference matters.
        /// </summary>
        private string __pbn__BalanceHistoryId;
        [ProtoMember(3, Name = @"balanceHistoryId")]
        public string BalanceHistoryId
        {
            get => __pbn__BalanceHistoryId ?? "";
            set => __pbn__BalanceHistoryId = value;
        }
        public bool ShouldSerializeBalanceHistoryId() => __pbn__BalanceHistoryId != null;
        public void ResetBalanceHistoryId() => __pbn__BalanceHistoryId = null;

        /// <summary>
        /// Scaled by MoneyDigits, like TotalFee and the individual fees below.
        /// </summary>
        private long? __pbn__Balance;
        [ProtoMember(4, Name = @"balance")]
        public long Balance
        {
            get => __pbn__Balance.GetValueOrDefault();
            set => __pbn__Balance = value;
        }
        public bool ShouldSerializeBalance() => __pbn__Balance != null;
        public void ResetBalance() => __pbn__Balance = null;

        private string __pbn__Currency;
        [ProtoMember(5, Name = @"currency")]
        public string Currency
        {
            get => __pbn__Currency ?? "";
            set => __pbn__Currency = value;
        }
        public bool ShouldSerializeCurrency() => __pbn__Currency != null;
        public void ResetCurrency() => __pbn__Currency = null;

        private string __pbn__StrategyProviderName;
        [ProtoMember(6, Name = @"strategyProviderName")]
        public string StrategyProviderName
        {
            get => __pbn__StrategyProviderName ?? "";
            set => __pbn__StrategyProviderName = value;
        }
        public bool ShouldSerializeStrategyProviderName() => __pbn__StrategyProviderName != null;
        public void ResetStrategyProviderName() => __pbn__StrategyProviderName = null;

        /// <summary>
        /// Optional here, unlike the required strategyProviderId of the provider record, so a
        /// missing id reads as 0; check ShouldSerializeStrategyProviderId before using it as a key.
        /// </summary>
        private long? __pbn__StrategyProviderId;
        [ProtoMember(7, Name = @"strategyProviderId")]
        public long StrategyProviderId
        {
            get => __pbn__StrategyProviderId.GetValueOrDefault();
            set => __pbn__StrategyProviderId = value;
        }
        public bool ShouldSerializeStrategyProviderId() => __pbn__StrategyProviderId != null;
        public void ResetStrategyProviderId() => __pbn__StrategyProviderId = null;

        /// <summary>
        /// The fee amounts are scaled by the same MoneyDigits as TotalFee, so one scale must be
        /// applied across all of them.
        /// </summary>
        private long? __pbn__ManagementFee;
        [ProtoMember(8, Name = @"managementFee")]
        public long ManagementFee
        {
            get => __pbn__ManagementFee.GetValueOrDefault();
            set => __pbn__ManagementFee = value;
        }
        public bool ShouldSerializeManagementFee() => __pbn__ManagementFee != null;
        public void ResetManagementFee() => __pbn__ManagementFee = null;

        private long? __pbn__PerformanceFee;
        [ProtoMember(9, Name = @"performanceFee")]
        public long PerformanceFee
        {
            get => __pbn__PerformanceFee.GetValueOrDefault();
            set => __pbn__PerformanceFee = value;
        }
        public bool ShouldSerializePerformanceFee() => __pbn__PerformanceFee != null;
        public void ResetPerformanceFee() => __pbn__PerformanceFee = null;

        private long? __pbn__VolumeFee;
        [ProtoMember(10, Name = @"volumeFee")]
        public long VolumeFee
        {
            get => __pbn__VolumeFee.GetValueOrDefault();
            set => __pbn__VolumeFee = value;
        }
        public bool ShouldSerializeVolumeFee() => __pbn__VolumeFee != null;
        public void ResetVolumeFee() => __pbn__VolumeFee = null;

        /// <summary>
        /// Unset reads as 0, the same as an explicit zero scale; only ShouldSerializeMoneyDigits
        /// tells the two apart.
        /// </summary>
        private uint? __pbn__MoneyDigits;
        [ProtoMember(11, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

        /// <summary>
        /// Logs fields in tag order. The required login and the strings go in bare, and each
        /// nullable number is paired with its ShouldSerialize result, because its getter returns 0
        /// for both unset and zero.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(TotalFee, ShouldSerializeTotalFee(), nameof(TotalFee))
                .Property(BalanceHistoryId, nameof(BalanceHistoryId))
                .Property(Balance, ShouldSerializeBalance(), nameof(Balance))
                .Property(Currency, nameof(Currency))
                .Property(StrategyProviderName, nameof(StrategyProviderName))
                .Property(StrategyProviderId, ShouldSerializeStrategyProviderId(), nameof(StrategyProviderId))
                .Property(ManagementFee, ShouldSerializeManagementFee(), nameof(ManagementFee))
                .Property(PerformanceFee, ShouldSerializePerformanceFee(), nameof(PerformanceFee))
                .Property(VolumeFee, ShouldSerializeVolumeFee(), nameof(VolumeFee))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
