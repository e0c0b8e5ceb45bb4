/*
 * Describes one investor of a strategy provider for protobuf-net, with investment totals, a TWRoi
 * series and a withdrawn amount. Optional members sit in nullable backing fields, and each
 * ShouldSerialize method tells protobuf-net whether its field has been set. Each Reset method
 * returns a field to unset. Getters mask the unset state as 0 or an empty string, so presence is
 * known only through ShouldSerialize. Log walks all members in field-number order and passes the
 * presence flag for numeric ones.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Payload of a strategy provider's record about one of its investors (FollowerWithdrewFundsItem). Money is scaled by MoneyDigits.
    /// </summary>
    [ProtoContract()]
    public class ProtoFollowerWithdrewFundsItem : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// Keeps unknown wire fields attached to this object so protobuf-net can emit them again
        /// when the object is re-serialized.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required field: protobuf-net writes it even when it is 0, and it has no presence
        /// tracking of its own.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"providerTraderLogin")]
        public long ProviderTraderLogin { get; set; }

        private long? __pbn__StrategyProviderId;
        [ProtoMember(2, Name = @"strategyProviderId")]
        public long StrategyProviderId
        {
            // 0 comes back when unset. Assigning 0 makes ShouldSerializeStrategyProviderId true,
            // so a stored 0 is serialized.
            get => __pbn__StrategyProviderId.GetValueOrDefault();
            set => __pbn__StrategyProviderId = value;
        }
        public bool ShouldSerializeStrategyProviderId() => __pbn__StrategyProviderId != null;
        public void ResetStrategyProviderId() => __pbn__StrategyProviderId = null;

        private string __pbn__StrategyProviderName;
        [ProtoMember(3, Name = @"strategyProviderName")]
        public string StrategyProviderName
        {
            // Unset (null) reads as an empty string. An explicitly assigned empty string remains
            // present and is written.
            get => __pbn__StrategyProviderName ?? "";
            set => __pbn__StrategyProviderName = value;
        }
        public bool ShouldSerializeStrategyProviderName() => __pbn__StrategyProviderName != null;
        public void ResetStrategyProviderName() => __pbn__StrategyProviderName = null;

        private string __pbn__FollowerNickname;
        [ProtoMember(4, Name = @"followerNickname")]
        public string FollowerNickname
        {
            get => __pbn__FollowerNickname ?? "";
            set => __pbn__FollowerNickname = value;
        }
        public bool ShouldSerializeFollowerNickname() => __pbn__FollowerNickname != null;
        public void ResetFollowerNickname() => __pbn__FollowerNickname = null;

        private string __pbn__FollowerEnvironment;
        [ProtoMember(5, Name = @"followerEnvironment")]
        public string FollowerEnvironment
        {
            get => __pbn__FollowerEnvironment ?? "";
            set => __pbn__FollowerEnvironment = value;
        }
        public bool ShouldSerializeFollowerEnvironment() => __pbn__FollowerEnvironment != null;
        public void ResetFollowerEnvironment() => __pbn__FollowerEnvironment = null;

        private string __pbn__InvestmentCurrency;
        [ProtoMember(6, Name = @"investmentCurrency")]
        public string InvestmentCurrency
        {
            get => __pbn__InvestmentCurrency ?? "";
            set => __pbn__InvestmentCurrency = value;
        }
        public bool ShouldSerializeInvestmentCurrency() => __pbn__InvestmentCurrency != null;
        public void ResetInvestmentCurrency() => __pbn__InvestmentCurrency = null;

        private uint? __pbn__DepositCurrencyDigits;
        [ProtoMember(7, Name = @"depositCurrencyDigits")]
        public uint DepositCurrencyDigits
        {
            // Tracked separately from MoneyDigits. Reads 0 when unset.
            get => __pbn__DepositCurrencyDigits.GetValueOrDefault();
            set => __pbn__DepositCurrencyDigits = value;
        }
        public bool ShouldSerializeDepositCurrencyDigits() => __pbn__DepositCurrencyDigits != null;
        public void ResetDepositCurrencyDigits() => __pbn__DepositCurrencyDigits = null;

        private long? __pbn__TotalInvestmentLive;
        [ProtoMember(8, Name = @"totalInvestmentLive")]
        public long TotalInvestmentLive
        {
            get => __pbn__TotalInvestmentLive.GetValueOrDefault();
            set => __pbn__TotalInvestmentLive = value;
        }
        public bool ShouldSerializeTotalInvestmentLive() => __pbn__TotalInvestmentLive != null;
        public void ResetTotalInvestmentLive() => __pbn__TotalInvestmentLive = null;

        private long? __pbn__AllTimeTWRoi;
        [ProtoMember(9, Name = @"allTimeTWRoi")]
        public long AllTimeTWRoi
        {
            // Unset and stored 0 look the same through the getter. ShouldSerializeAllTimeTWRoi
            // separates them.
            get => __pbn__AllTimeTWRoi.GetValueOrDefault();
            set => __pbn__AllTimeTWRoi = value;
        }
        public bool ShouldSerializeAllTimeTWRoi() => __pbn__AllTimeTWRoi != null;
        public void ResetAllTimeTWRoi() => __pbn__AllTimeTWRoi = null;

        /// <summary>
        /// Created empty with the object and never replaced. Deserialization appends to it, and an
        /// empty list puts nothing on the wire.
        /// </summary>
        [ProtoMember(10, Name = @"roi")]
        public List<ProtoTWRoi> Roi { get; } = new List<ProtoTWRoi>();

        private uint? __pbn__MoneyDigits;
        [ProtoMember(11, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            // Per the class summary, money values here are scaled by this. For example, 42000 with
            // MoneyDigits 2 stands for 420.00.
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

        private long? __pbn__WithdrawnAmount;
        [ProtoMember(12, Name = @"withdrawnAmount")]
        public long WithdrawnAmount
        {
            // Field 12 here holds the withdrawn amount. It reads 0 when unset, so use
            // ShouldSerializeWithdrawnAmount to know whether one was supplied.
            get => __pbn__WithdrawnAmount.GetValueOrDefault();
            set => __pbn__WithdrawnAmount = value;
        }
        public bool ShouldSerializeWithdrawnAmount() => __pbn__WithdrawnAmount != null;
        public void ResetWithdrawnAmount() => __pbn__WithdrawnAmount = null;

        public void Log(IProtoLogBuilder builder)
        {
            // The presence flag goes with each number because the getter returns 0 for both unset
            // and zero values. Strings go without a flag, and Roi goes through ListProperty.
            builder.Property(ProviderTraderLogin, nameof(ProviderTraderLogin))
                .Property(StrategyProviderId, ShouldSerializeStrategyProviderId(), nameof(StrategyProviderId))
                .Property(StrategyProviderName, nameof(StrategyProviderName))
                .Property(FollowerNickname, nameof(FollowerNickname))
                .Property(FollowerEnvironment, nameof(FollowerEnvironment))
                .Property(InvestmentCurrency, nameof(InvestmentCurrency))
                .Property(DepositCurrencyDigits, ShouldSerializeDepositCurrencyDigits(), nameof(DepositCurrencyDigits))
                .Property(TotalInvestmentLive, ShouldSerializeTotalInvestmentLive(), nameof(TotalInvestmentLive))
                .Property(AllTimeTWRoi, ShouldSerializeAllTimeTWRoi(), nameof(AllTimeTWRoi))
                .ListProperty(Roi, nameof(Roi))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
                .Property(WithdrawnAmount, ShouldSerializeWithdrawnAmount(), nameof(WithdrawnAmount));
        }
    }
}
