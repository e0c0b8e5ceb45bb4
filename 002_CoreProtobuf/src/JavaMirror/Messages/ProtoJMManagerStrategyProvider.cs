/*
 * Describes one strategy provider as a protobuf-net message of 26 fields: nine are required and
 * written on every serialization, and seventeen are optional, each backed by a nullable field
 * whose null means unset. For an optional field, the getter substitutes a fallback when it is
 * unset, ShouldSerializeX tells the serializer whether to write it, and ResetX returns it to
 * unset. Unrecognised wire fields are kept in the extension store. Log passes every property to an
 * IProtoLogBuilder and routes two of them through SecureProperty.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract]
    [DebuggerDisplay("BalanceInUsd:{BalanceInUsd};BrokerName:{BrokerName};BrokerNameFollowersCount:{BrokerNameFollowersCount};CommissionRate:{CommissionRate};Description:{Description};Environment:{Environment};IsPortfolio:{IsPortfolio};LiveOnly:{LiveOnly};LoginForFees:{LoginForFees};ManagementFee:{ManagementFee};MinInvestmentInUsd:{MinInvestmentInUsd};MirroringFundsInUsd:{MirroringFundsInUsd};PerformanceFee:{PerformanceFee};PlantFollowersCount:{PlantFollowersCount};PlantId:{PlantId};PortfolioImageUrl:{PortfolioImageUrl};PortfolioName:{PortfolioName};PrivacySettings:{PrivacySettings};RiskProfile:{RiskProfile};ShowOpenPositions:{ShowOpenPositions};Status:{Status};StrategyProviderId:{StrategyProviderId};StrategyProviderName:{StrategyProviderName};TraderLogin:{TraderLogin};UserNickname:{UserNickname};UtcCreateTimestamp:{UtcCreateTimestamp}")]
    public class ProtoJMManagerStrategyProvider : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Required fields carry no set flag. A value type such as StrategyProviderId is always
        /// written, so an instance that never had one assigned is sent with 0.
        /// </summary>
        [ProtoMember(1, Name = @"strategyProviderId", IsRequired = true)]
        public long StrategyProviderId { get; set; }
        /// <summary>
        /// Required strings have no fallback, so StrategyProviderName, PlantId and UserNickname
        /// stay null until assigned. The optional strings below read as an empty string instead.
        /// </summary>
        [ProtoMember(2, Name = @"strategyProviderName", IsRequired = true)]
        public string StrategyProviderName { get; set; }
        [ProtoMember(3, Name = @"utcCreateTimestamp", IsRequired = true)]
        public long UtcCreateTimestamp { get; set; }
        /// <summary>
        /// An unset Status reads PROVIDER_STARTED and is not written. Assigning PROVIDER_STARTED
        /// explicitly still makes ShouldSerializeStatus true, so that value is then sent on the
        /// wire. The getter fallback must stay equal to the DefaultValue attribute for the two to
        /// agree.
        /// </summary>
        [ProtoMember(4, Name = @"status", IsRequired = false)]
        [DefaultValue(ProtoJMProviderStatus.PROVIDER_STARTED)]
        public ProtoJMProviderStatus Status
        {
            get => __pbn__Status ?? ProtoJMProviderStatus.PROVIDER_STARTED;
            set => __pbn__Status = value;
        }
        public bool ShouldSerializeStatus() => __pbn__Status != null;
        /// <summary>
        /// Resetting clears only the backing field, and the getter immediately reads
        /// PROVIDER_STARTED again.
        /// </summary>
        public void ResetStatus() => __pbn__Status = null;
        private ProtoJMProviderStatus? __pbn__Status;

        [ProtoMember(5, Name = @"plantId", IsRequired = true)]
        public string PlantId { get; set; }
        /// <summary>
        /// Assigning null returns Environment to unset, so ShouldSerializeEnvironment is false and
        /// the getter yields the empty-string fallback. Assigning any string, including an empty
        /// one, stores it, makes the flag true and writes it. BrokerName, PortfolioImageUrl,
        /// PortfolioName and Description behave the same way.
        /// </summary>
        [ProtoMember(6, Name = @"environment", IsRequired = false)]
        [DefaultValue("")]
        public string Environment
        {
            get => __pbn__Environment ?? "";
            set => __pbn__Environment = value;
        }
        public bool ShouldSerializeEnvironment() => __pbn__Environment != null;
        public void ResetEnvironment() => __pbn__Environment = null;
        /// <summary>
        /// Null here means unset, and the public getter never exposes that null.
        /// </summary>
        private string __pbn__Environment;

        [ProtoMember(7, Name = @"userNickname", IsRequired = true)]
        public string UserNickname { get; set; }
        [ProtoMember(8, Name = @"traderLogin", IsRequired = true)]
        public long TraderLogin { get; set; }
        /// <summary>
        /// LoginForFees is optional and separate from the required TraderLogin. When unset it reads
        /// 0 and is left out, so a reader cannot tell it from an assigned 0 without calling
        /// ShouldSerializeLoginForFees.
        /// </summary>
        [ProtoMember(9, Name = @"loginForFees", IsRequired = false)]
        public long LoginForFees
        {
            get => __pbn__LoginForFees ?? default;
            set => __pbn__LoginForFees = value;
        }
        public bool ShouldSerializeLoginForFees() => __pbn__LoginForFees != null;
        public void ResetLoginForFees() => __pbn__LoginForFees = null;
        private long? __pbn__LoginForFees;

        /// <summary>
        /// MinInvestmentInUsd is a long, as are BalanceInUsd and MirroringFundsInUsd below, so
        /// these amounts carry only whole units, unlike the double amounts in the fee record.
        /// </summary>
        [ProtoMember(10, Name = @"minInvestmentInUsd", IsRequired = false)]
        public long MinInvestmentInUsd
        {
            get => __pbn__MinInvestmentInUsd ?? default;
            set => __pbn__MinInvestmentInUsd = value;
        }
        public bool ShouldSerializeMinInvestmentInUsd() => __pbn__MinInvestmentInUsd != null;
        public void ResetMinInvestmentInUsd() => __pbn__MinInvestmentInUsd = null;
        private long? __pbn__MinInvestmentInUsd;

        /// <summary>
        /// PerformanceFee and ManagementFee are optional ints and read 0 when unset. An assigned 0
        /// is still written, because the backing field is then non-null.
        /// </summary>
        [ProtoMember(11, Name = @"performanceFee", IsRequired = false)]
        public int PerformanceFee
        {
            get => __pbn__PerformanceFee ?? default;
            set => __pbn__PerformanceFee = value;
        }
        public bool ShouldSerializePerformanceFee() => __pbn__PerformanceFee != null;
        public void ResetPerformanceFee() => __pbn__PerformanceFee = null;
        private int? __pbn__PerformanceFee;

        [ProtoMember(12, Name = @"managementFee", IsRequired = false)]
        public int ManagementFee
        {
            get => __pbn__ManagementFee ?? default;
            set => __pbn__ManagementFee = value;
        }
        public bool ShouldSerializeManagementFee() => __pbn__ManagementFee != null;
        public void ResetManagementFee() => __pbn__ManagementFee = null;
        private int? __pbn__ManagementFee;

        /// <summary>
        /// CommissionRate is required, so it is serialized on every write even when it is 0.
        /// </summary>
        [ProtoMember(13, Name = @"commissionRate", IsRequired = true)]
        public int CommissionRate { get; set; }
        /// <summary>
        /// BalanceInUsd is the first of the two values that Log sends through SecureProperty, along
        /// with the flag from ShouldSerializeBalanceInUsd.
        /// </summary>
        [ProtoMember(14, Name = @"balanceInUsd", IsRequired = false)]
        public long BalanceInUsd
        {
            get => __pbn__BalanceInUsd ?? default;
            set => __pbn__BalanceInUsd = value;
        }
        public bool ShouldSerializeBalanceInUsd() => __pbn__BalanceInUsd != null;
        public void ResetBalanceInUsd() => __pbn__BalanceInUsd = null;
        private long? __pbn__BalanceInUsd;

        [ProtoMember(15, Name = @"mirroringFundsInUsd", IsRequired = false)]
        public long MirroringFundsInUsd
        {
            get => __pbn__MirroringFundsInUsd ?? default;
            set => __pbn__MirroringFundsInUsd = value;
        }
        public bool ShouldSerializeMirroringFundsInUsd() => __pbn__MirroringFundsInUsd != null;
        public void ResetMirroringFundsInUsd() => __pbn__MirroringFundsInUsd = null;
        private long? __pbn__MirroringFundsInUsd;

        /// <summary>
        /// Both follower counts are required, so they are written even when they are 0.
        /// </summary>
        [ProtoMember(16, Name = @"brokerNameFollowersCount", IsRequired = true)]
        public long BrokerNameFollowersCount { get; set; }
        [ProtoMember(17, Name = @"plantFollowersCount", IsRequired = true)]
        public long PlantFollowersCount { get; set; }
        [ProtoMember(18, Name = @"brokerName", IsRequired = false)]
        [DefaultValue("")]
        public string BrokerName
        {
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        /// <summary>
        /// IsPortfolio and LiveOnly read false when unset. Only their ShouldSerialize methods show
        /// whether false was assigned.
        /// </summary>
        [ProtoMember(19, Name = @"isPortfolio", IsRequired = false)]
        public bool IsPortfolio
        {
            get => __pbn__IsPortfolio ?? default;
            set => __pbn__IsPortfolio = value;
        }
        public bool ShouldSerializeIsPortfolio() => __pbn__IsPortfolio != null;
        public void ResetIsPortfolio() => __pbn__IsPortfolio = null;
        private bool? __pbn__IsPortfolio;

        /// <summary>
        /// An unset RiskProfile reads CONSERVATIVE, the same value named in its DefaultValue
        /// attribute, and is skipped on serialization until it is assigned.
        /// </summary>
        [ProtoMember(20, Name = @"riskProfile", IsRequired = false)]
        [DefaultValue(ProtoJMRiskProfile.CONSERVATIVE)]
        public ProtoJMRiskProfile RiskProfile
        {
            get => __pbn__RiskProfile ?? ProtoJMRiskProfile.CONSERVATIVE;
            set => __pbn__RiskProfile = value;
        }
        public bool ShouldSerializeRiskProfile() => __pbn__RiskProfile != null;
        public void ResetRiskProfile() => __pbn__RiskProfile = null;
        private ProtoJMRiskProfile? __pbn__RiskProfile;

        [ProtoMember(21, Name = @"portfolioImageUrl", IsRequired = false)]
        [DefaultValue("")]
        public string PortfolioImageUrl
        {
            get => __pbn__PortfolioImageUrl ?? "";
            set => __pbn__PortfolioImageUrl = value;
        }
        public bool ShouldSerializePortfolioImageUrl() => __pbn__PortfolioImageUrl != null;
        public void ResetPortfolioImageUrl() => __pbn__PortfolioImageUrl = null;
        private string __pbn__PortfolioImageUrl;

        [ProtoMember(22, Name = @"portfolioName", IsRequired = false)]
        [DefaultValue("")]
        public string PortfolioName
        {
            get => __pbn__PortfolioName ?? "";
            set => __pbn__PortfolioName = value;
        }
        public bool ShouldSerializePortfolioName() => __pbn__PortfolioName != null;
        public void ResetPortfolioName() => __pbn__PortfolioName = null;
        private string __pbn__PortfolioName;

        /// <summary>
        /// Description has no length limit applied anywhere in this class.
        /// </summary>
        [ProtoMember(23, Name = @"description", IsRequired = false)]
        [DefaultValue("")]
        public string Description
        {
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;
        private string __pbn__Description;

        [ProtoMember(24, Name = @"liveOnly", IsRequired = false)]
        public bool LiveOnly
        {
            get => __pbn__LiveOnly ?? default;
            set => __pbn__LiveOnly = value;
        }
        public bool ShouldSerializeLiveOnly() => __pbn__LiveOnly != null;
        public void ResetLiveOnly() => __pbn__LiveOnly = null;
        private bool? __pbn__LiveOnly;

        /// <summary>
        /// ShowOpenPositions falls back to TO_ALL, and PrivacySettings below falls back to
        /// NO_LIMITS. As with Status, assigning the fallback value explicitly still causes it to be
        /// written.
        /// </summary>
        [ProtoMember(25, Name = @"showOpenPositions", IsRequired = false)]
        [DefaultValue(ProtoJMVisibility.TO_ALL)]
        public ProtoJMVisibility ShowOpenPositions
        {
            get => __pbn__ShowOpenPositions ?? ProtoJMVisibility.TO_ALL;
            set => __pbn__ShowOpenPositions = value;
        }
        public bool ShouldSerializeShowOpenPositions() => __pbn__ShowOpenPositions != null;
        public void ResetShowOpenPositions() => __pbn__ShowOpenPositions = null;
        private ProtoJMVisibility? __pbn__ShowOpenPositions;

        [ProtoMember(26, Name = @"privacySettings", IsRequired = false)]
        [DefaultValue(ProtoJMPrivacySettings.NO_LIMITS)]
        public ProtoJMPrivacySettings PrivacySettings
        {
            get => __pbn__PrivacySettings ?? ProtoJMPrivacySettings.NO_LIMITS;
            set => __pbn__PrivacySettings = value;
        }
        public bool ShouldSerializePrivacySettings() => __pbn__PrivacySettings != null;
        public void ResetPrivacySettings() => __pbn__PrivacySettings = null;
        private ProtoJMPrivacySettings? __pbn__PrivacySettings;

        /// <summary>
        /// Returns the store for unrecognised wire fields, creating it only when createIfMissing is
        /// true, so unknown tags that were read in are kept for the next write.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        private IExtension __pbn__extensionData;

        /// <summary>
        /// Properties are logged in alphabetical order, not tag order. Optional values pass their
        /// ShouldSerialize flag alongside the getter value. BalanceInUsd and UserNickname go
        /// through SecureProperty instead of Property, and UtcCreateTimestamp goes through
        /// TimestampProperty.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.SecureProperty(BalanceInUsd, ShouldSerializeBalanceInUsd(), nameof(BalanceInUsd))
                    .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
                    .Property(BrokerNameFollowersCount, nameof(BrokerNameFollowersCount))
                    .Property(CommissionRate, nameof(CommissionRate))
                    .Property(Description, ShouldSerializeDescription(), nameof(Description))
                    .Property(Environment, ShouldSerializeEnvironment(), nameof(Environment))
                    .Property(IsPortfolio, ShouldSerializeIsPortfolio(), nameof(IsPortfolio))
                    .Property(LiveOnly, ShouldSerializeLiveOnly(), nameof(LiveOnly))
                    .Property(LoginForFees, ShouldSerializeLoginForFees(), nameof(LoginForFees))
                    .Property(ManagementFee, ShouldSerializeManagementFee(), nameof(ManagementFee))
                    .Property(MinInvestmentInUsd, ShouldSerializeMinInvestmentInUsd(), nameof(MinInvestmentInUsd))
                    .Property(MirroringFundsInUsd, ShouldSerializeMirroringFundsInUsd(), nameof(MirroringFundsInUsd))
                    .Property(PerformanceFee, ShouldSerializePerformanceFee(), nameof(PerformanceFee))
                    .Property(PlantFollowersCount, nameof(PlantFollowersCount))
                    .Property(PlantId, nameof(PlantId))
                    .Property(PortfolioImageUrl, ShouldSerializePortfolioImageUrl(), nameof(PortfolioImageUrl))
                    .Property(PortfolioName, ShouldSerializePortfolioName(), nameof(PortfolioName))
                    .Property(PrivacySettings, ShouldSerializePrivacySettings(), nameof(PrivacySettings))
                    .Property(RiskProfile, ShouldSerializeRiskProfile(), nameof(RiskProfile))
                    .Property(ShowOpenPositions, ShouldSerializeShowOpenPositions(), nameof(ShowOpenPositions))
                    .Property(Status, ShouldSerializeStatus(), nameof(Status))
                    .Property(StrategyProviderId, nameof(StrategyProviderId))
                    .Property(StrategyProviderName, nameof(StrategyProviderName))
                    .Property(TraderLogin, nameof(TraderLogin))
                    .SecureProperty(UserNickname, nameof(UserNickname))
                    .TimestampProperty(UtcCreateTimestamp, nameof(UtcCreateTimestamp));
    }
}
