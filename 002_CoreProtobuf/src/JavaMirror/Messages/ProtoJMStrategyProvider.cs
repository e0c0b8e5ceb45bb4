/*
 * Holds one strategy provider record as a protobuf-net contract, so it can be read from and
 * written to the protobuf wire format and logged field by field. Fields marked IsRequired are
 * plain auto-properties that are always written. Each optional scalar instead keeps a nullable
 * backing field, and its ShouldSerialize and Reset pair let protobuf-net and the Log method tell
 * "never set" apart from "set to the default". Getters hide that difference by returning a
 * fallback, so callers read ordinary values while the wire output and the log still reflect
 * presence. Unknown fields met while reading are kept in the extension store rather than dropped.
 */
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// The debugger display string names every property. When a field is added or renamed, update
    /// that string and Log as well; otherwise the debugger view and the logs will silently leave it
    /// out.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("Balance:{Balance};BlackListedForBrokerName:{BlackListedForBrokerName};BrokerName:{BrokerName};CommissionRate:{CommissionRate};Deleted:{Deleted};DepositCurrency:{DepositCurrency};DepositCurrencyDigits:{DepositCurrencyDigits};Description:{Description};Disabled:{Disabled};Environment:{Environment};HasOpenPositions:{HasOpenPositions};HideOpenPositions:{HideOpenPositions};IsPortfolio:{IsPortfolio};LastDealTimestamp:{LastDealTimestamp};LeverageInCents:{LeverageInCents};Live:{Live};LiveFollowersCount:{LiveFollowersCount};LiveOnly:{LiveOnly};LoginForFees:{LoginForFees};ManagementFee:{ManagementFee};MinInvestment:{MinInvestment};MinInvestmentInUsd:{MinInvestmentInUsd};MirroringFundsInUsd:{MirroringFundsInUsd};MoneyDigits:{MoneyDigits};PerformanceFee:{PerformanceFee};PeriodTWRoi:{PeriodTWRoi};PlantId:{PlantId};PlantStatus:{PlantStatus};PortfolioImageUrl:{PortfolioImageUrl};PortfolioName:{PortfolioName};PrivacySettings:{PrivacySettings};ProviderAllTimeTWRoi:{ProviderAllTimeTWRoi};Rank:{Rank};RiskProfile:{RiskProfile};ShowOpenPositions:{ShowOpenPositions};Status:{Status};StrategyProviderId:{StrategyProviderId};StrategyProviderName:{StrategyProviderName};TotalMarginCalculationType:{TotalMarginCalculationType};TraderLogin:{TraderLogin};TraderRegistrationTimestamp:{TraderRegistrationTimestamp};UserId:{UserId};UserNickname:{UserNickname};UtcCreateTimestamp:{UtcCreateTimestamp}")]
    public class ProtoJMStrategyProvider : global::ProtoBuf.IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        // Storage for fields whose tag numbers this class does not declare. It stays null until
        // protobuf-net asks for it with createIfMissing set, so a message with no unknown fields
        // carries no extra object.
        private global::ProtoBuf.IExtension __pbn__extensionData;
        // The field is passed by ref so the shared Extensible helper can create and assign the
        // store on first use. With createIfMissing false, it returns whatever already exists,
        // which may be null.
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        // Required members have no presence tracking: they are written even when they hold 0 or
        // false. Log also receives them without a ShouldSerialize flag.
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strategyProviderId")]
        public long StrategyProviderId { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        // Unlike the optional strings further down, this required string has no "" fallback, so it
        // reads as null until it is assigned or read from a message.
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"strategyProviderName")]
        public string StrategyProviderName { get; set; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"commissionRate")]
        public int CommissionRate { get; set; }

        // The timestamp is stored as a raw long. Log passes it to TimestampProperty instead of
        // Property, as it does with the other two timestamp fields.
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"utcCreateTimestamp")]
        public long UtcCreateTimestamp { get; set; }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"live")]
        public bool Live { get; set; }

        // UserNickname is one of the two fields that Log hands to SecureProperty instead of
        // Property; keep it on that path if the logging is rearranged.
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"userNickname")]
        public string UserNickname { get; set; }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"depositCurrency")]
        public string DepositCurrency { get; set; }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"traderRegistrationTimestamp")]
        public long TraderRegistrationTimestamp { get; set; }

        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"leverageInCents")]
        public long LeverageInCents { get; set; }

        // Balance is the other field logged through SecureProperty rather than Property.
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"balance")]
        public long Balance { get; set; }

        // This initializer matters because the field is required and always written. An instance
        // that never sets it goes out as PLANT_STATUS_FULL rather than as
        // default(ProtoCHPlantStatus).
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"plantStatus")]
        public ProtoCHPlantStatus PlantStatus { get; set; } = ProtoCHPlantStatus.PLANT_STATUS_FULL;

        // Nullable backing field: null means the field was never set or was reset. Only in that
        // state is the field left out of the output.
        private long? __pbn__ProviderAllTimeTWRoi;
        [global::ProtoBuf.ProtoMember(15, Name = @"providerAllTimeTWRoi")]
        [global::System.Obsolete]
        public long ProviderAllTimeTWRoi
        {
            // Reading never exposes null. An absent value reads as 0, exactly like an explicit 0,
            // so use ShouldSerializeProviderAllTimeTWRoi to tell the two apart.
            get => __pbn__ProviderAllTimeTWRoi ?? default;
            set => __pbn__ProviderAllTimeTWRoi = value;
        }

        // protobuf-net looks for a ShouldSerialize method named after the property and writes the
        // field only when it returns true. Log passes the same result to the builder alongside the
        // value.
        public bool ShouldSerializeProviderAllTimeTWRoi() => __pbn__ProviderAllTimeTWRoi != null;
        // Returns the field to the unset state. Afterwards the getter still reads 0, but the field
        // is no longer written.
        public void ResetProviderAllTimeTWRoi() => __pbn__ProviderAllTimeTWRoi = null;

        // Same presence pattern, worked through: after MirroringFundsInUsd = 0,
        // ShouldSerializeMirroringFundsInUsd is true and a 0 goes on the wire. After
        // ResetMirroringFundsInUsd the property also reads 0, but nothing is written.
        private long? __pbn__MirroringFundsInUsd;
        [global::ProtoBuf.ProtoMember(16, Name = @"mirroringFundsInUsd")]
        public long MirroringFundsInUsd
        {
            get => __pbn__MirroringFundsInUsd ?? default;
            set => __pbn__MirroringFundsInUsd = value;
        }

        public bool ShouldSerializeMirroringFundsInUsd() => __pbn__MirroringFundsInUsd != null;
        public void ResetMirroringFundsInUsd() => __pbn__MirroringFundsInUsd = null;

        // Marked obsolete yet still read by Log. For a bool, a false from the getter may mean
        // either unset or explicitly false; only ShouldSerializeDeleted tells which.
        private bool? __pbn__Deleted;
        [global::ProtoBuf.ProtoMember(17, Name = @"deleted")]
        [global::System.Obsolete]
        public bool Deleted
        {
            get => __pbn__Deleted ?? default;
            set => __pbn__Deleted = value;
        }

        public bool ShouldSerializeDeleted() => __pbn__Deleted != null;
        public void ResetDeleted() => __pbn__Deleted = null;

        private bool? __pbn__Disabled;
        [global::ProtoBuf.ProtoMember(18, Name = @"disabled")]
        [global::System.Obsolete]
        public bool Disabled
        {
            get => __pbn__Disabled ?? default;
            set => __pbn__Disabled = value;
        }

        public bool ShouldSerializeDisabled() => __pbn__Disabled != null;
        public void ResetDisabled() => __pbn__Disabled = null;

        // String fields use the plain reference as their presence marker, so no nullable wrapper
        // is needed; null means unset.
        private string __pbn__Description;
        [global::ProtoBuf.ProtoMember(19, Name = @"description")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Description
        {
            // The "" fallback matches the DefaultValue attribute, so callers never see null.
            // Assigning null is the same as ResetDescription, while assigning "" marks the field
            // present and writes it as an empty string.
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }

        // Presence is a null check, not an emptiness check, so Description = "" makes this return
        // true.
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;

        private int? __pbn__ManagementFee;
        [global::ProtoBuf.ProtoMember(20, Name = @"managementFee")]
        public int ManagementFee
        {
            get => __pbn__ManagementFee ?? default;
            set => __pbn__ManagementFee = value;
        }

        public bool ShouldSerializeManagementFee() => __pbn__ManagementFee != null;
        public void ResetManagementFee() => __pbn__ManagementFee = null;

        private int? __pbn__PerformanceFee;
        [global::ProtoBuf.ProtoMember(21, Name = @"performanceFee")]
        public int PerformanceFee
        {
            get => __pbn__PerformanceFee ?? default;
            set => __pbn__PerformanceFee = value;
        }

        public bool ShouldSerializePerformanceFee() => __pbn__PerformanceFee != null;
        public void ResetPerformanceFee() => __pbn__PerformanceFee = null;

        private long? __pbn__MinInvestment;
        [global::ProtoBuf.ProtoMember(22, Name = @"minInvestment")]
        [global::System.Obsolete]
        public long MinInvestment
        {
            get => __pbn__MinInvestment ?? default;
            set => __pbn__MinInvestment = value;
        }

        public bool ShouldSerializeMinInvestment() => __pbn__MinInvestment != null;
        public void ResetMinInvestment() => __pbn__MinInvestment = null;

        // Enum-valued optional fields follow the same nullable pattern but fall back to a named
        // member instead of zero.
        private ProtoJMPrivacySettings? __pbn__PrivacySettings;
        [global::ProtoBuf.ProtoMember(23, Name = @"privacySettings")]
        [global::System.ComponentModel.DefaultValue(ProtoJMPrivacySettings.NO_LIMITS)]
        public ProtoJMPrivacySettings PrivacySettings
        {
            // An unset value reads as NO_LIMITS, matching the DefaultValue attribute. Only an
            // explicit assignment, even of NO_LIMITS itself, makes ShouldSerializePrivacySettings
            // return true.
            get => __pbn__PrivacySettings ?? ProtoJMPrivacySettings.NO_LIMITS;
            set => __pbn__PrivacySettings = value;
        }

        public bool ShouldSerializePrivacySettings() => __pbn__PrivacySettings != null;
        public void ResetPrivacySettings() => __pbn__PrivacySettings = null;

        private bool? __pbn__HideOpenPositions;
        [global::ProtoBuf.ProtoMember(24, Name = @"hideOpenPositions")]
        [global::System.Obsolete]
        public bool HideOpenPositions
        {
            get => __pbn__HideOpenPositions ?? default;
            set => __pbn__HideOpenPositions = value;
        }

        public bool ShouldSerializeHideOpenPositions() => __pbn__HideOpenPositions != null;
        public void ResetHideOpenPositions() => __pbn__HideOpenPositions = null;

        // An unset value reads as MAX. As with the other enums, ResetTotalMarginCalculationType
        // restores that reading and stops the field from being written.
        private ProtoJMTotalMarginCalculationType? __pbn__TotalMarginCalculationType;
        [global::ProtoBuf.ProtoMember(25, Name = @"totalMarginCalculationType")]
        [global::System.ComponentModel.DefaultValue(ProtoJMTotalMarginCalculationType.MAX)]
        public ProtoJMTotalMarginCalculationType TotalMarginCalculationType
        {
            get => __pbn__TotalMarginCalculationType ?? ProtoJMTotalMarginCalculationType.MAX;
            set => __pbn__TotalMarginCalculationType = value;
        }

        public bool ShouldSerializeTotalMarginCalculationType() => __pbn__TotalMarginCalculationType != null;
        public void ResetTotalMarginCalculationType() => __pbn__TotalMarginCalculationType = null;

        // An unset value reads as PROVIDER_STARTED. A message that omits the status therefore
        // looks started to any code that reads Status without checking ShouldSerializeStatus.
        private ProtoJMProviderStatus? __pbn__Status;
        [global::ProtoBuf.ProtoMember(26, Name = @"status")]
        [global::System.ComponentModel.DefaultValue(ProtoJMProviderStatus.PROVIDER_STARTED)]
        public ProtoJMProviderStatus Status
        {
            get => __pbn__Status ?? ProtoJMProviderStatus.PROVIDER_STARTED;
            set => __pbn__Status = value;
        }

        public bool ShouldSerializeStatus() => __pbn__Status != null;
        public void ResetStatus() => __pbn__Status = null;

        // This repeated field has tag 29 but is declared ahead of tags 27 and 28; tag numbers, not
        // declaration order, identify fields on the wire. The list is created once and has no
        // setter, so it is never null. Deserialization adds items to it, and an empty list writes
        // nothing.
        [global::ProtoBuf.ProtoMember(29, Name = @"periodTWRoi")]
        public List<ProtoJMPeriodTWRoi> PeriodTWRoi { get; } = new List<ProtoJMPeriodTWRoi>();

        // This is the only timestamp with a presence flag: Log passes
        // ShouldSerializeLastDealTimestamp together with the raw long, so an unset value and an
        // explicit 0 stay distinguishable.
        private long? __pbn__LastDealTimestamp;
        [global::ProtoBuf.ProtoMember(27, Name = @"lastDealTimestamp")]
        public long LastDealTimestamp
        {
            get => __pbn__LastDealTimestamp ?? default;
            set => __pbn__LastDealTimestamp = value;
        }

        public bool ShouldSerializeLastDealTimestamp() => __pbn__LastDealTimestamp != null;
        public void ResetLastDealTimestamp() => __pbn__LastDealTimestamp = null;

        private bool? __pbn__LiveOnly;
        [global::ProtoBuf.ProtoMember(28, Name = @"liveOnly")]
        public bool LiveOnly
        {
            get => __pbn__LiveOnly ?? default;
            set => __pbn__LiveOnly = value;
        }

        public bool ShouldSerializeLiveOnly() => __pbn__LiveOnly != null;
        public void ResetLiveOnly() => __pbn__LiveOnly = null;

        private long? __pbn__LoginForFees;
        [global::ProtoBuf.ProtoMember(30, Name = @"loginForFees")]
        public long LoginForFees
        {
            get => __pbn__LoginForFees ?? default;
            set => __pbn__LoginForFees = value;
        }

        public bool ShouldSerializeLoginForFees() => __pbn__LoginForFees != null;
        public void ResetLoginForFees() => __pbn__LoginForFees = null;

        // An unset value reads as TO_ALL, matching its DefaultValue;
        // ShouldSerializeShowOpenPositions tells whether that value was actually assigned.
        private ProtoJMVisibility? __pbn__ShowOpenPositions;
        [global::ProtoBuf.ProtoMember(31, Name = @"showOpenPositions")]
        [global::System.ComponentModel.DefaultValue(ProtoJMVisibility.TO_ALL)]
        public ProtoJMVisibility ShowOpenPositions
        {
            get => __pbn__ShowOpenPositions ?? ProtoJMVisibility.TO_ALL;
            set => __pbn__ShowOpenPositions = value;
        }

        public bool ShouldSerializeShowOpenPositions() => __pbn__ShowOpenPositions != null;
        public void ResetShowOpenPositions() => __pbn__ShowOpenPositions = null;

        // MoneyDigits and DepositCurrencyDigits are unsigned. An unset value reads as 0, and a
        // negative count cannot be stored.
        private uint? __pbn__MoneyDigits;
        [global::ProtoBuf.ProtoMember(32, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            get => __pbn__MoneyDigits ?? default;
            set => __pbn__MoneyDigits = value;
        }

        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

        private uint? __pbn__DepositCurrencyDigits;
        [global::ProtoBuf.ProtoMember(33, Name = @"depositCurrencyDigits")]
        public uint DepositCurrencyDigits
        {
            get => __pbn__DepositCurrencyDigits ?? default;
            set => __pbn__DepositCurrencyDigits = value;
        }

        public bool ShouldSerializeDepositCurrencyDigits() => __pbn__DepositCurrencyDigits != null;
        public void ResetDepositCurrencyDigits() => __pbn__DepositCurrencyDigits = null;

        // Environment follows the string presence pattern: the getter yields "" when unset, and
        // ShouldSerializeEnvironment reports whether a value, possibly empty, was assigned.
        private string __pbn__Environment;
        [global::ProtoBuf.ProtoMember(34, Name = @"environment")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Environment
        {
            get => __pbn__Environment ?? "";
            set => __pbn__Environment = value;
        }

        public bool ShouldSerializeEnvironment() => __pbn__Environment != null;
        public void ResetEnvironment() => __pbn__Environment = null;

        private long? __pbn__MinInvestmentInUsd;
        [global::ProtoBuf.ProtoMember(35, Name = @"minInvestmentInUsd")]
        public long MinInvestmentInUsd
        {
            get => __pbn__MinInvestmentInUsd ?? default;
            set => __pbn__MinInvestmentInUsd = value;
        }

        public bool ShouldSerializeMinInvestmentInUsd() => __pbn__MinInvestmentInUsd != null;
        public void ResetMinInvestmentInUsd() => __pbn__MinInvestmentInUsd = null;

        // Rank reads 0 both when unset and when set to 0; ShouldSerializeRank separates the two
        // cases.
        private int? __pbn__Rank;
        [global::ProtoBuf.ProtoMember(36, Name = @"rank")]
        public int Rank
        {
            get => __pbn__Rank ?? default;
            set => __pbn__Rank = value;
        }

        public bool ShouldSerializeRank() => __pbn__Rank != null;
        public void ResetRank() => __pbn__Rank = null;

        private int? __pbn__LiveFollowersCount;
        [global::ProtoBuf.ProtoMember(37, Name = @"liveFollowersCount")]
        public int LiveFollowersCount
        {
            get => __pbn__LiveFollowersCount ?? default;
            set => __pbn__LiveFollowersCount = value;
        }

        public bool ShouldSerializeLiveFollowersCount() => __pbn__LiveFollowersCount != null;
        public void ResetLiveFollowersCount() => __pbn__LiveFollowersCount = null;

        // Repeated string field with tag 40, declared before tags 38 and 39. Like PeriodTWRoi, it
        // is get-only, starts empty and is logged through ListProperty.
        [global::ProtoBuf.ProtoMember(40, Name = @"blackListedForBrokerName")]
        public List<string> BlackListedForBrokerName { get; } = new List<string>();

        private long? __pbn__UserId;
        [global::ProtoBuf.ProtoMember(38, Name = @"userId")]
        public long UserId
        {
            get => __pbn__UserId ?? default;
            set => __pbn__UserId = value;
        }

        public bool ShouldSerializeUserId() => __pbn__UserId != null;
        public void ResetUserId() => __pbn__UserId = null;

        private bool? __pbn__HasOpenPositions;
        [global::ProtoBuf.ProtoMember(39, Name = @"hasOpenPositions")]
        public bool HasOpenPositions
        {
            get => __pbn__HasOpenPositions ?? default;
            set => __pbn__HasOpenPositions = value;
        }

        public bool ShouldSerializeHasOpenPositions() => __pbn__HasOpenPositions != null;
        public void ResetHasOpenPositions() => __pbn__HasOpenPositions = null;

        // BrokerName, PortfolioImageUrl and PortfolioName share the string pattern: a "" fallback,
        // with null meaning unset.
        private string __pbn__BrokerName;
        [global::ProtoBuf.ProtoMember(41, Name = @"brokerName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string BrokerName
        {
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }

        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;

        private bool? __pbn__IsPortfolio;
        [global::ProtoBuf.ProtoMember(42, Name = @"isPortfolio")]
        public bool IsPortfolio
        {
            get => __pbn__IsPortfolio ?? default;
            set => __pbn__IsPortfolio = value;
        }

        public bool ShouldSerializeIsPortfolio() => __pbn__IsPortfolio != null;
        public void ResetIsPortfolio() => __pbn__IsPortfolio = null;

        // An unset value reads as CONSERVATIVE, matching its DefaultValue attribute.
        private ProtoJMRiskProfile? __pbn__RiskProfile;
        [global::ProtoBuf.ProtoMember(43, Name = @"riskProfile")]
        [global::System.ComponentModel.DefaultValue(ProtoJMRiskProfile.CONSERVATIVE)]
        public ProtoJMRiskProfile RiskProfile
        {
            get => __pbn__RiskProfile ?? ProtoJMRiskProfile.CONSERVATIVE;
            set => __pbn__RiskProfile = value;
        }

        public bool ShouldSerializeRiskProfile() => __pbn__RiskProfile != null;
        public void ResetRiskProfile() => __pbn__RiskProfile = null;

        private string __pbn__PortfolioImageUrl;
        [global::ProtoBuf.ProtoMember(44, Name = @"portfolioImageUrl")]
        [global::System.ComponentModel.DefaultValue("")]
        public string PortfolioImageUrl
        {
            get => __pbn__PortfolioImageUrl ?? "";
            set => __pbn__PortfolioImageUrl = value;
        }

        public bool ShouldSerializePortfolioImageUrl() => __pbn__PortfolioImageUrl != null;
        public void ResetPortfolioImageUrl() => __pbn__PortfolioImageUrl = null;

        private string __pbn__PortfolioName;
        [global::ProtoBuf.ProtoMember(45, Name = @"portfolioName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string PortfolioName
        {
            get => __pbn__PortfolioName ?? "";
            set => __pbn__PortfolioName = value;
        }

        public bool ShouldSerializePortfolioName() => __pbn__PortfolioName != null;
        public void ResetPortfolioName() => __pbn__PortfolioName = null;

        #region ILoggableProtoObject Logging

        // This is an explicit interface implementation, so Log can be called only through an
        // ILoggableProtoObject reference, not on the class type itself.
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Properties are passed to the builder in alphabetical order of name, and each call
            // returns the builder for the next. Optional fields pass their ShouldSerialize result
            // so the builder gets presence along with the value. Required fields, the two lists
            // and the two required timestamps pass no flag. Balance and UserNickname go through
            // SecureProperty and the three timestamps through TimestampProperty, so none of them
            // takes the ordinary Property path.
            builder
                .SecureProperty(Balance, nameof(Balance))
                .ListProperty(BlackListedForBrokerName, nameof(BlackListedForBrokerName))
                .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
                .Property(CommissionRate, nameof(CommissionRate))
                .Property(Deleted, ShouldSerializeDeleted(), nameof(Deleted))
                .Property(DepositCurrency, nameof(DepositCurrency))
                .Property(DepositCurrencyDigits, ShouldSerializeDepositCurrencyDigits(), nameof(DepositCurrencyDigits))
                .Property(Description, ShouldSerializeDescription(), nameof(Description))
                .Property(Disabled, ShouldSerializeDisabled(), nameof(Disabled))
                .Property(Environment, ShouldSerializeEnvironment(), nameof(Environment))
                .Property(HasOpenPositions, ShouldSerializeHasOpenPositions(), nameof(HasOpenPositions))
                .Property(HideOpenPositions, ShouldSerializeHideOpenPositions(), nameof(HideOpenPositions))
                .Property(IsPortfolio, ShouldSerializeIsPortfolio(), nameof(IsPortfolio))
                .TimestampProperty(LastDealTimestamp, ShouldSerializeLastDealTimestamp(), nameof(LastDealTimestamp))
                .Property(LeverageInCents, nameof(LeverageInCents))
                .Property(Live, nameof(Live))
                .Property(LiveFollowersCount, ShouldSerializeLiveFollowersCount(), nameof(LiveFollowersCount))
                .Property(LiveOnly, ShouldSerializeLiveOnly(), nameof(LiveOnly))
                .Property(LoginForFees, ShouldSerializeLoginForFees(), nameof(LoginForFees))
                .Property(ManagementFee, ShouldSerializeManagementFee(), nameof(ManagementFee))
                .Property(MinInvestment, ShouldSerializeMinInvestment(), nameof(MinInvestment))
                .Property(MinInvestmentInUsd, ShouldSerializeMinInvestmentInUsd(), nameof(MinInvestmentInUsd))
                .Property(MirroringFundsInUsd, ShouldSerializeMirroringFundsInUsd(), nameof(MirroringFundsInUsd))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
                .Property(PerformanceFee, ShouldSerializePerformanceFee(), nameof(PerformanceFee))
                .ListProperty(PeriodTWRoi, nameof(PeriodTWRoi))
                .Property(PlantId, nameof(PlantId))
                .Property(PlantStatus, nameof(PlantStatus))
                .Property(PortfolioImageUrl, ShouldSerializePortfolioImageUrl(), nameof(PortfolioImageUrl))
                .Property(PortfolioName, ShouldSerializePortfolioName(), nameof(PortfolioName))
                .Property(PrivacySettings, ShouldSerializePrivacySettings(), nameof(PrivacySettings))
                .Property(ProviderAllTimeTWRoi, ShouldSerializeProviderAllTimeTWRoi(), nameof(ProviderAllTimeTWRoi))
                .Property(Rank, ShouldSerializeRank(), nameof(Rank))
                .Property(RiskProfile, ShouldSerializeRiskProfile(), nameof(RiskProfile))
                .Property(ShowOpenPositions, ShouldSerializeShowOpenPositions(), nameof(ShowOpenPositions))
                .Property(Status, ShouldSerializeStatus(), nameof(Status))
                .Property(StrategyProviderId, nameof(StrategyProviderId))
                .Property(StrategyProviderName, nameof(StrategyProviderName))
                .Property(TotalMarginCalculationType, ShouldSerializeTotalMarginCalculationType(), nameof(TotalMarginCalculationType))
                .Property(TraderLogin, nameof(TraderLogin))
                .TimestampProperty(TraderRegistrationTimestamp, nameof(TraderRegistrationTimestamp))
                .Property(UserId, ShouldSerializeUserId(), nameof(UserId))
                .SecureProperty(UserNickname, nameof(UserNickname))
                .TimestampProperty(UtcCreateTimestamp, nameof(UtcCreateTimestamp));
        }
        #endregion
    }
}
