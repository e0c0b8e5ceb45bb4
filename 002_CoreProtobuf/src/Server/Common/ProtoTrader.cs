/*
 * Describes one trading account as a protobuf-net contract. Trader id, login and balance are
 * required and always written, and account type is a plain field. Every other field is optional:
 * it is stored in a nullable field that the public property reads through GetValueOrDefault or a
 * fallback. Each optional field has a ShouldSerialize method, which protobuf-net consults before
 * writing it, and a Reset method that returns it to unset. Log lists every field in field-number
 * order and passes each optional field's set flag with its value.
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
    /// A trading account. Money fields are scaled by MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AccountType:{AccountType};Balance:{Balance};BrokerName:{BrokerName};Login:{Login};MoneyDigits:{MoneyDigits};TraderId:{TraderId}")]
    public class ProtoTrader : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Holds fields that protobuf-net reads but this contract doesn't declare.
        /// GetExtensionObject creates the store only when createIfMissing is true, and unknown
        /// fields kept there are written back out when the object is serialized again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required fields are plain auto-properties with no unset state, so protobuf-net writes
        /// them even at 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderId")]
        public long TraderId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        /// <summary>
        /// Scaled by MoneyDigits, so a Balance of 123456 with MoneyDigits 2 is 1234.56. Required,
        /// so it is written even when 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"balance")]
        public long Balance { get; set; }

        [ProtoMember(4, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            // Unset reads 0, under which a Balance of 123456 reads as 123456 whole units.
            // ShouldSerializeMoneyDigits shows whether the digits were sent at all.
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        /// <summary>
        /// Null means never set or reset. Any value, 0 included, counts as set and is written.
        /// </summary>
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// Not nullable and without a ShouldSerialize or Reset pair, so unlike the fields after it,
        /// an unset value can't be told from the enum's zero value. Log passes it without a set
        /// flag.
        /// </summary>
        [ProtoMember(5, Name = @"accountType")]
        public ProtoAccountType AccountType { get; set; }

        [ProtoMember(6, Name = @"brokerName")]
        [DefaultValue("")]
        public string BrokerName
        {
            // Unset reads as an empty string. Assigning null makes the field unset again, while an
            // empty string counts as set and is written.
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        [ProtoMember(7, Name = @"leverageInCents")]
        public uint LeverageInCents
        {
            // Leverage in cents, so 10000 stands for 100. Unset reads 0, and
            // ShouldSerializeLeverageInCents shows whether a value was sent.
            get => __pbn__LeverageInCents.GetValueOrDefault();
            set => __pbn__LeverageInCents = value;
        }
        public bool ShouldSerializeLeverageInCents() => __pbn__LeverageInCents != null;
        public void ResetLeverageInCents() => __pbn__LeverageInCents = null;
        private uint? __pbn__LeverageInCents;

        [ProtoMember(8, Name = @"accessRights")]
        public ProtoAccessRights AccessRights
        {
            // Unset reads as the enum's zero value, because GetValueOrDefault on a nullable enum
            // returns default. Check ShouldSerializeAccessRights to learn whether rights were
            // actually sent.
            get => __pbn__AccessRights.GetValueOrDefault();
            set => __pbn__AccessRights = value;
        }
        public bool ShouldSerializeAccessRights() => __pbn__AccessRights != null;
        public void ResetAccessRights() => __pbn__AccessRights = null;
        private ProtoAccessRights? __pbn__AccessRights;

        [ProtoMember(9, Name = @"registrationTimestamp")]
        public long RegistrationTimestamp
        {
            // A timestamp held as a long that reads 0 when unset. Unlike the open time in
            // ProtoTradeData, Log passes it through Property, not TimestampProperty.
            get => __pbn__RegistrationTimestamp.GetValueOrDefault();
            set => __pbn__RegistrationTimestamp = value;
        }
        public bool ShouldSerializeRegistrationTimestamp() => __pbn__RegistrationTimestamp != null;
        /// <summary>
        /// Reset methods put null back into the backing field. The getter then falls back to its
        /// default again and ShouldSerialize turns false, so the field is left out of the next
        /// serialization.
        /// </summary>
        public void ResetRegistrationTimestamp() => __pbn__RegistrationTimestamp = null;
        private long? __pbn__RegistrationTimestamp;

        [ProtoMember(10, Name = @"balanceVersion")]
        public long BalanceVersion
        {
            // Unset reads 0. ResetBalanceVersion clears it back to unset so it isn't written.
            get => __pbn__BalanceVersion.GetValueOrDefault();
            set => __pbn__BalanceVersion = value;
        }
        public bool ShouldSerializeBalanceVersion() => __pbn__BalanceVersion != null;
        public void ResetBalanceVersion() => __pbn__BalanceVersion = null;
        private long? __pbn__BalanceVersion;

        [ProtoMember(11, Name = @"totalMarginCalculationType")]
        public ProtoTotalMarginCalculationType TotalMarginCalculationType
        {
            // A nullable enum like AccessRights, so unset reads the enum's zero value.
            get => __pbn__TotalMarginCalculationType.GetValueOrDefault();
            set => __pbn__TotalMarginCalculationType = value;
        }
        public bool ShouldSerializeTotalMarginCalculationType() => __pbn__TotalMarginCalculationType != null;
        public void ResetTotalMarginCalculationType() => __pbn__TotalMarginCalculationType = null;
        private ProtoTotalMarginCalculationType? __pbn__TotalMarginCalculationType;

        [ProtoMember(12, Name = @"isLimitedRisk")]
        public bool IsLimitedRisk
        {
            // IsLimitedRisk and LimitedRiskMarginCalculationStrategy are separate optional fields.
            // Each has its own set flag, and neither getter checks the other.
            get => __pbn__IsLimitedRisk.GetValueOrDefault();
            set => __pbn__IsLimitedRisk = value;
        }
        public bool ShouldSerializeIsLimitedRisk() => __pbn__IsLimitedRisk != null;
        public void ResetIsLimitedRisk() => __pbn__IsLimitedRisk = null;
        private bool? __pbn__IsLimitedRisk;

        [ProtoMember(13, Name = @"limitedRiskMarginCalculationStrategy")]
        public ProtoLimitedRiskMarginCalculationStrategy LimitedRiskMarginCalculationStrategy
        {
            get => __pbn__LimitedRiskMarginCalculationStrategy.GetValueOrDefault();
            set => __pbn__LimitedRiskMarginCalculationStrategy = value;
        }
        /// <summary>
        /// Reads the enum's zero value when unset, whatever IsLimitedRisk holds.
        /// </summary>
        public bool ShouldSerializeLimitedRiskMarginCalculationStrategy() => __pbn__LimitedRiskMarginCalculationStrategy != null;
        public void ResetLimitedRiskMarginCalculationStrategy() => __pbn__LimitedRiskMarginCalculationStrategy = null;
        private ProtoLimitedRiskMarginCalculationStrategy? __pbn__LimitedRiskMarginCalculationStrategy;

        [ProtoMember(14, Name = @"swapFree")]
        public bool SwapFree
        {
            // As with the other optional bools down to AllowWorseGsl, unset reads false. Only the
            // ShouldSerialize method tells that from an explicit false.
            get => __pbn__SwapFree.GetValueOrDefault();
            set => __pbn__SwapFree = value;
        }
        public bool ShouldSerializeSwapFree() => __pbn__SwapFree != null;
        public void ResetSwapFree() => __pbn__SwapFree = null;
        private bool? __pbn__SwapFree;

        [ProtoMember(15, Name = @"fakeSpreadBetting")]
        public bool FakeSpreadBetting
        {
            get => __pbn__FakeSpreadBetting.GetValueOrDefault();
            set => __pbn__FakeSpreadBetting = value;
        }
        public bool ShouldSerializeFakeSpreadBetting() => __pbn__FakeSpreadBetting != null;
        public void ResetFakeSpreadBetting() => __pbn__FakeSpreadBetting = null;
        private bool? __pbn__FakeSpreadBetting;

        [ProtoMember(16, Name = @"introducingBroker")]
        public bool IntroducingBroker
        {
            get => __pbn__IntroducingBroker.GetValueOrDefault();
            set => __pbn__IntroducingBroker = value;
        }
        public bool ShouldSerializeIntroducingBroker() => __pbn__IntroducingBroker != null;
        public void ResetIntroducingBroker() => __pbn__IntroducingBroker = null;
        private bool? __pbn__IntroducingBroker;

        [ProtoMember(17, Name = @"dealingDesk")]
        public bool DealingDesk
        {
            get => __pbn__DealingDesk.GetValueOrDefault();
            set => __pbn__DealingDesk = value;
        }
        public bool ShouldSerializeDealingDesk() => __pbn__DealingDesk != null;
        public void ResetDealingDesk() => __pbn__DealingDesk = null;
        private bool? __pbn__DealingDesk;

        [ProtoMember(18, Name = @"allowWorseGsl")]
        public bool AllowWorseGsl
        {
            get => __pbn__AllowWorseGsl.GetValueOrDefault();
            set => __pbn__AllowWorseGsl = value;
        }
        public bool ShouldSerializeAllowWorseGsl() => __pbn__AllowWorseGsl != null;
        public void ResetAllowWorseGsl() => __pbn__AllowWorseGsl = null;
        private bool? __pbn__AllowWorseGsl;

        [ProtoMember(19, Name = @"marginStopOutLevel")]
        public double MarginStopOutLevel
        {
            // A double kept in a nullable. Unset reads 0.0, and assigning 0.0 still marks it set,
            // so it is written.
            get => __pbn__MarginStopOutLevel.GetValueOrDefault();
            set => __pbn__MarginStopOutLevel = value;
        }
        public bool ShouldSerializeMarginStopOutLevel() => __pbn__MarginStopOutLevel != null;
        public void ResetMarginStopOutLevel() => __pbn__MarginStopOutLevel = null;
        private double? __pbn__MarginStopOutLevel;

        [ProtoMember(20, Name = @"managerBonus")]
        public long ManagerBonus
        {
            // ManagerBonus, IbBonus and NonWithdrawableBonus each read 0 when unset. Each is
            // written only once assigned, and an assigned 0 counts.
            get => __pbn__ManagerBonus.GetValueOrDefault();
            set => __pbn__ManagerBonus = value;
        }
        public bool ShouldSerializeManagerBonus() => __pbn__ManagerBonus != null;
        public void ResetManagerBonus() => __pbn__ManagerBonus = null;
        private long? __pbn__ManagerBonus;

        [ProtoMember(21, Name = @"ibBonus")]
        public long IbBonus
        {
            get => __pbn__IbBonus.GetValueOrDefault();
            set => __pbn__IbBonus = value;
        }
        public bool ShouldSerializeIbBonus() => __pbn__IbBonus != null;
        public void ResetIbBonus() => __pbn__IbBonus = null;
        private long? __pbn__IbBonus;

        [ProtoMember(22, Name = @"nonWithdrawableBonus")]
        public long NonWithdrawableBonus
        {
            get => __pbn__NonWithdrawableBonus.GetValueOrDefault();
            set => __pbn__NonWithdrawableBonus = value;
        }
        public bool ShouldSerializeNonWithdrawableBonus() => __pbn__NonWithdrawableBonus != null;
        public void ResetNonWithdrawableBonus() => __pbn__NonWithdrawableBonus = null;
        private long? __pbn__NonWithdrawableBonus;

        [ProtoMember(23, Name = @"bonusConversionRate")]
        public double BonusConversionRate
        {
            // Unset reads 0.0, and only the set flag shows whether a rate was sent.
            get => __pbn__BonusConversionRate.GetValueOrDefault();
            set => __pbn__BonusConversionRate = value;
        }
        public bool ShouldSerializeBonusConversionRate() => __pbn__BonusConversionRate != null;
        public void ResetBonusConversionRate() => __pbn__BonusConversionRate = null;
        private double? __pbn__BonusConversionRate;

        [ProtoMember(24, Name = @"priceStreamId")]
        public long PriceStreamId
        {
            // Unset reads 0. After deserialization, ShouldSerializePriceStreamId tells whether the
            // id was present in the message or simply absent.
            get => __pbn__PriceStreamId.GetValueOrDefault();
            set => __pbn__PriceStreamId = value;
        }
        public bool ShouldSerializePriceStreamId() => __pbn__PriceStreamId != null;
        public void ResetPriceStreamId() => __pbn__PriceStreamId = null;
        private long? __pbn__PriceStreamId;

        [ProtoMember(25, Name = @"traderGroupId")]
        public long TraderGroupId
        {
            // Follows the same pattern. ResetTraderGroupId drops the value so the next
            // serialization omits it.
            get => __pbn__TraderGroupId.GetValueOrDefault();
            set => __pbn__TraderGroupId = value;
        }
        public bool ShouldSerializeTraderGroupId() => __pbn__TraderGroupId != null;
        public void ResetTraderGroupId() => __pbn__TraderGroupId = null;
        private long? __pbn__TraderGroupId;

        /// <summary>
        /// Whether the account's statements are sent by e-mail (ProtoChangeSendOwnStatementReq sets it).
        /// </summary>
        [ProtoMember(26, Name = @"sendOwnStatement")]
        public bool SendOwnStatement
        {
            // Unset reads false. ShouldSerializeSendOwnStatement tells whether the flag was sent.
            get => __pbn__SendOwnStatement.GetValueOrDefault();
            set => __pbn__SendOwnStatement = value;
        }
        public bool ShouldSerializeSendOwnStatement() => __pbn__SendOwnStatement != null;
        public void ResetSendOwnStatement() => __pbn__SendOwnStatement = null;
        private bool? __pbn__SendOwnStatement;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs in field-number order. Required fields and AccountType go without a set flag.
            // Optional ones pass their ShouldSerialize result, so the builder receives whether
            // each value was present and not only the value the getter falls back to.
            builder.Property(TraderId, nameof(TraderId))
                .Property(Login, nameof(Login))
                .Property(Balance, nameof(Balance))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
                .Property(AccountType, nameof(AccountType))
                .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
                .Property(LeverageInCents, ShouldSerializeLeverageInCents(), nameof(LeverageInCents))
                .Property(AccessRights, ShouldSerializeAccessRights(), nameof(AccessRights))
                .Property(RegistrationTimestamp, ShouldSerializeRegistrationTimestamp(), nameof(RegistrationTimestamp))
                .Property(BalanceVersion, ShouldSerializeBalanceVersion(), nameof(BalanceVersion))
                .Property(TotalMarginCalculationType, ShouldSerializeTotalMarginCalculationType(), nameof(TotalMarginCalculationType))
                .Property(IsLimitedRisk, ShouldSerializeIsLimitedRisk(), nameof(IsLimitedRisk))
                .Property(LimitedRiskMarginCalculationStrategy, ShouldSerializeLimitedRiskMarginCalculationStrategy(), nameof(LimitedRiskMarginCalculationStrategy))
                .Property(SwapFree, ShouldSerializeSwapFree(), nameof(SwapFree))
                .Property(FakeSpreadBetting, ShouldSerializeFakeSpreadBetting(), nameof(FakeSpreadBetting))
                .Property(IntroducingBroker, ShouldSerializeIntroducingBroker(), nameof(IntroducingBroker))
                .Property(DealingDesk, ShouldSerializeDealingDesk(), nameof(DealingDesk))
                .Property(AllowWorseGsl, ShouldSerializeAllowWorseGsl(), nameof(AllowWorseGsl))
                .Property(MarginStopOutLevel, ShouldSerializeMarginStopOutLevel(), nameof(MarginStopOutLevel))
                .Property(ManagerBonus, ShouldSerializeManagerBonus(), nameof(ManagerBonus))
                .Property(IbBonus, ShouldSerializeIbBonus(), nameof(IbBonus))
                .Property(NonWithdrawableBonus, ShouldSerializeNonWithdrawableBonus(), nameof(NonWithdrawableBonus))
                .Property(BonusConversionRate, ShouldSerializeBonusConversionRate(), nameof(BonusConversionRate))
                .Property(PriceStreamId, ShouldSerializePriceStreamId(), nameof(PriceStreamId))
                .Property(TraderGroupId, ShouldSerializeTraderGroupId(), nameof(TraderGroupId))
                .Property(SendOwnStatement, ShouldSerializeSendOwnStatement(), nameof(SendOwnStatement));
        }
    }
}
