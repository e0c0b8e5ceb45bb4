/*
 * Represents one copying-record payload in protobuf-net form. Tagged members map to properties,
 * and optional scalars sit in nullable backing fields so that presence survives a round trip. The
 * serializer consults the ShouldSerialize methods before writing each optional member. Callers
 * read defaults of 0 or an empty string for missing members and can clear a member with its Reset
 * method. Log forwards the members and numeric presence flags to a log builder in tag order.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Payload of an investor's copying record (FollowingStrategyProviderStoppedItem). Money is scaled by MoneyDigits.
    /// </summary>
    [ProtoContract()]
    public class ProtoFollowingStrategyProviderStoppedItem : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// Holds unrecognised tags from a read so that a later write emits them again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required and written every time, with no nullable to record whether it was assigned.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        /// <summary>
        /// Writing 0 here still marks the member present, so tag 2 is emitted. Only
        /// ResetStrategyFollowerId removes it from the output.
        /// </summary>
        private long? __pbn__StrategyFollowerId;
        [ProtoMember(2, Name = @"strategyFollowerId")]
        public long StrategyFollowerId
        {
            get => __pbn__StrategyFollowerId.GetValueOrDefault();
            set => __pbn__StrategyFollowerId = value;
        }
        public bool ShouldSerializeStrategyFollowerId() => __pbn__StrategyFollowerId != null;
        public void ResetStrategyFollowerId() => __pbn__StrategyFollowerId = null;

        private string __pbn__StrategyProviderName;
        [ProtoMember(3, Name = @"strategyProviderName")]
        public string StrategyProviderName
        {
            get => __pbn__StrategyProviderName ?? "";
            set => __pbn__StrategyProviderName = value;
        }
        public bool ShouldSerializeStrategyProviderName() => __pbn__StrategyProviderName != null;
        public void ResetStrategyProviderName() => __pbn__StrategyProviderName = null;

        private string __pbn__DepositCurrency;
        [ProtoMember(4, Name = @"depositCurrency")]
        public string DepositCurrency
        {
            // Returns an empty string instead of null. Assigning null unsets the member, so
            // nothing is written for tag 4.
            get => __pbn__DepositCurrency ?? "";
            set => __pbn__DepositCurrency = value;
        }
        public bool ShouldSerializeDepositCurrency() => __pbn__DepositCurrency != null;
        public void ResetDepositCurrency() => __pbn__DepositCurrency = null;

        private long? __pbn__Investment;
        [ProtoMember(5, Name = @"investment")]
        public long Investment
        {
            get => __pbn__Investment.GetValueOrDefault();
            set => __pbn__Investment = value;
        }
        public bool ShouldSerializeInvestment() => __pbn__Investment != null;
        public void ResetInvestment() => __pbn__Investment = null;

        /// <summary>
        /// Unset reads as 0. ShouldSerializeAllTimeTWRoi is the only way to know whether the value
        /// was supplied.
        /// </summary>
        private long? __pbn__AllTimeTWRoi;
        [ProtoMember(6, Name = @"allTimeTWRoi")]
        public long AllTimeTWRoi
        {
            get => __pbn__AllTimeTWRoi.GetValueOrDefault();
            set => __pbn__AllTimeTWRoi = value;
        }
        public bool ShouldSerializeAllTimeTWRoi() => __pbn__AllTimeTWRoi != null;
        public void ResetAllTimeTWRoi() => __pbn__AllTimeTWRoi = null;

        /// <summary>
        /// Never null and never replaced. Incoming tag-7 entries are added to this list, so clear
        /// it before reusing an instance.
        /// </summary>
        [ProtoMember(7, Name = @"roi")]
        public List<ProtoTWRoi> Roi { get; } = new List<ProtoTWRoi>();

        private uint? __pbn__MoneyDigits;
        [ProtoMember(8, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

        public void Log(IProtoLogBuilder builder)
        {
            // Numeric optionals carry their ShouldSerialize flags, strings and the list are passed
            // as they stand, and each call returns the builder for chaining.
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(StrategyFollowerId, ShouldSerializeStrategyFollowerId(), nameof(StrategyFollowerId))
                .Property(StrategyProviderName, nameof(StrategyProviderName))
                .Property(DepositCurrency, nameof(DepositCurrency))
                .Property(Investment, ShouldSerializeInvestment(), nameof(Investment))
                .Property(AllTimeTWRoi, ShouldSerializeAllTimeTWRoi(), nameof(AllTimeTWRoi))
                .ListProperty(Roi, nameof(Roi))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
