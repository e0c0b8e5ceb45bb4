/*
 * Holds one strategy provider record as a protobuf-net contract and writes its fields to a log
 * builder. Each optional scalar keeps a nullable backing field, so its getter returns 0 or "" when
 * unset. The ShouldSerialize and Reset methods, which protobuf-net finds by name, track and clear
 * that presence and keep unset fields off the wire. TraderLogin and StrategyProviderId are
 * required and always written. Log reads every property and passes a presence flag next to each
 * optional number, since the getter alone cannot tell an unset field from an explicit zero.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Payload of a strategy provider record (created, changed, removed, started, stopped). Money is scaled by MoneyDigits.
    /// </summary>
    [ProtoContract()]
    public class ProtoProviderItem : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// Stores fields with unknown tags met while reading, so protobuf-net writes them back out
        /// when the object is serialized again; GetExtensionObject creates the store only when
        /// createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written on every serialization even when the value is 0, unlike the
        /// optional fields below.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"strategyProviderId")]
        public long StrategyProviderId { get; set; }

        private string __pbn__StrategyProviderName;
        [ProtoMember(3, Name = @"strategyProviderName")]
        public string StrategyProviderName
        {
            // A null backing value reads as an empty string, so callers never see null, while
            // ShouldSerializeStrategyProviderName still reports the field as unset.
            get => __pbn__StrategyProviderName ?? "";
            set => __pbn__StrategyProviderName = value;
        }
        public bool ShouldSerializeStrategyProviderName() => __pbn__StrategyProviderName != null;
        public void ResetStrategyProviderName() => __pbn__StrategyProviderName = null;

        private string __pbn__DepositCurrency;
        [ProtoMember(4, Name = @"depositCurrency")]
        public string DepositCurrency
        {
            get => __pbn__DepositCurrency ?? "";
            set => __pbn__DepositCurrency = value;
        }
        public bool ShouldSerializeDepositCurrency() => __pbn__DepositCurrency != null;
        public void ResetDepositCurrency() => __pbn__DepositCurrency = null;

        /// <summary>
        /// Nullable so that an absent value and an explicit 0 stay distinct; the getter hides the
        /// difference and ShouldSerializeAllTimeTWRoi exposes it.
        /// </summary>
        private long? __pbn__AllTimeTWRoi;
        [ProtoMember(5, Name = @"allTimeTWRoi")]
        public long AllTimeTWRoi
        {
            get => __pbn__AllTimeTWRoi.GetValueOrDefault();
            set => __pbn__AllTimeTWRoi = value;
        }
        public bool ShouldSerializeAllTimeTWRoi() => __pbn__AllTimeTWRoi != null;
        public void ResetAllTimeTWRoi() => __pbn__AllTimeTWRoi = null;

        /// <summary>
        /// Repeated field held in a read-only list created with the object, so decoding appends
        /// into it and it is never null; an empty list writes nothing.
        /// </summary>
        [ProtoMember(6, Name = @"roi")]
        public List<ProtoTWRoi> Roi { get; } = new List<ProtoTWRoi>();

        /// <summary>
        /// Money amount scaled by MoneyDigits: with MoneyDigits 2, a stored 150000 stands for
        /// 1500.00.
        /// </summary>
        private long? __pbn__MinInvestment;
        [ProtoMember(7, Name = @"minInvestment")]
        public long MinInvestment
        {
            get => __pbn__MinInvestment.GetValueOrDefault();
            set => __pbn__MinInvestment = value;
        }
        public bool ShouldSerializeMinInvestment() => __pbn__MinInvestment != null;
        public void ResetMinInvestment() => __pbn__MinInvestment = null;

        private long? __pbn__MinInvestmentInUsd;
        [ProtoMember(8, Name = @"minInvestmentInUsd")]
        public long MinInvestmentInUsd
        {
            get => __pbn__MinInvestmentInUsd.GetValueOrDefault();
            set => __pbn__MinInvestmentInUsd = value;
        }
        public bool ShouldSerializeMinInvestmentInUsd() => __pbn__MinInvestmentInUsd != null;
        public void ResetMinInvestmentInUsd() => __pbn__MinInvestmentInUsd = null;

        private long? __pbn__ManagementFee;
        [ProtoMember(9, Name = @"managementFee")]
        public long ManagementFee
        {
            get => __pbn__ManagementFee.GetValueOrDefault();
            set => __pbn__ManagementFee = value;
        }
        public bool ShouldSerializeManagementFee() => __pbn__ManagementFee != null;
        public void ResetManagementFee() => __pbn__ManagementFee = null;

        private long? __pbn__PerformanceFee;
        [ProtoMember(10, Name = @"performanceFee")]
        public long PerformanceFee
        {
            get => __pbn__PerformanceFee.GetValueOrDefault();
            set => __pbn__PerformanceFee = value;
        }
        public bool ShouldSerializePerformanceFee() => __pbn__PerformanceFee != null;
        public void ResetPerformanceFee() => __pbn__PerformanceFee = null;

        private long? __pbn__VolumeFee;
        [ProtoMember(11, Name = @"volumeFee")]
        public long VolumeFee
        {
            get => __pbn__VolumeFee.GetValueOrDefault();
            set => __pbn__VolumeFee = value;
        }
        public bool ShouldSerializeVolumeFee() => __pbn__VolumeFee != null;
        public void ResetVolumeFee() => __pbn__VolumeFee = null;

        /// <summary>
        /// Scale shared by every money field of this record. Unset reads as 0, which leaves a
        /// stored 150000 as 150000, and only ShouldSerializeMoneyDigits tells a missing scale from
        /// an explicit zero.
        /// </summary>
        private uint? __pbn__MoneyDigits;
        [ProtoMember(12, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

        /// <summary>
        /// Writes every field in tag order. The required ids and the two strings go in without a
        /// flag, while each nullable number is paired with its ShouldSerialize result so the
        /// builder receives presence as well as value.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(StrategyProviderId, nameof(StrategyProviderId))
                .Property(StrategyProviderName, nameof(StrategyProviderName))
                .Property(DepositCurrency, nameof(DepositCurrency))
                .Property(AllTimeTWRoi, ShouldSerializeAllTimeTWRoi(), nameof(AllTimeTWRoi))
                .ListProperty(Roi, nameof(Roi))
                .Property(MinInvestment, ShouldSerializeMinInvestment(), nameof(MinInvestment))
                .Property(MinInvestmentInUsd, ShouldSerializeMinInvestmentInUsd(), nameof(MinInvestmentInUsd))
                .Property(ManagementFee, ShouldSerializeManagementFee(), nameof(ManagementFee))
                .Property(PerformanceFee, ShouldSerializePerformanceFee(), nameof(PerformanceFee))
                .Property(VolumeFee, ShouldSerializeVolumeFee(), nameof(VolumeFee))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
