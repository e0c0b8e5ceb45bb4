/*
 * Describes one copying account and the strategy it follows, and is the payload nested in follower
 * events. Ids, trader login and status are always written. When unset, the text fields return an
 * empty string, the flags false, the numbers 0, and MoneyDigits 2. Each optional field keeps a
 * nullable backing value, so ShouldSerializeX separates unset from default, and Log passes those
 * flags with each value.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// A copying (follower) account of the user and the strategy it copies. Money fields are in
    /// units of 10^-MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AccountSlEquityThreshold:{AccountSlEquityThreshold};CollateralOver:{CollateralOver};Environment:{Environment};FollowerStatus:{FollowerStatus};MoneyDigits:{MoneyDigits};PlantId:{PlantId};SendOwnStatement:{SendOwnStatement};StartCopingTimestamp:{StartCopingTimestamp};StrategyFollowerId:{StrategyFollowerId};StrategyProviderId:{StrategyProviderId};StrategyProviderName:{StrategyProviderName};TraderLogin:{TraderLogin}")]
    public class ProtoJMFollower : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, like StrategyProviderId and TraderLogin, so it is written on every serialize
        /// even when 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"strategyFollowerId")]
        public long StrategyFollowerId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"strategyProviderId")]
        public long StrategyProviderId { get; set; }

        [ProtoMember(3, Name = @"strategyProviderName")]
        [DefaultValue("")]
        public string StrategyProviderName
        {
            get => __pbn__StrategyProviderName ?? "";
            set => __pbn__StrategyProviderName = value;
        }
        public bool ShouldSerializeStrategyProviderName() => __pbn__StrategyProviderName != null;
        public void ResetStrategyProviderName() => __pbn__StrategyProviderName = null;
        /// <summary>
        /// Assigning null makes the field unset again, the same as ResetStrategyProviderName.
        /// Assigning an empty string keeps it set and writes it.
        /// </summary>
        private string __pbn__StrategyProviderName;

        [ProtoMember(4, Name = @"plantId")]
        [DefaultValue("")]
        public string PlantId
        {
            get => __pbn__PlantId ?? "";
            set => __pbn__PlantId = value;
        }
        public bool ShouldSerializePlantId() => __pbn__PlantId != null;
        public void ResetPlantId() => __pbn__PlantId = null;
        /// <summary>
        /// Same string pattern: the getter never returns null, and only ShouldSerializePlantId
        /// shows whether a value was sent.
        /// </summary>
        private string __pbn__PlantId;

        [ProtoMember(5, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        [ProtoMember(6, Name = @"environment")]
        [DefaultValue("")]
        public string Environment
        {
            get => __pbn__Environment ?? "";
            set => __pbn__Environment = value;
        }
        public bool ShouldSerializeEnvironment() => __pbn__Environment != null;
        public void ResetEnvironment() => __pbn__Environment = null;
        /// <summary>
        /// Unset and empty both read as an empty string. The nullable backing keeps them distinct
        /// on the wire.
        /// </summary>
        private string __pbn__Environment;

        [ProtoMember(7, Name = @"collateralOver")]
        public bool CollateralOver
        {
            get => __pbn__CollateralOver.GetValueOrDefault();
            set => __pbn__CollateralOver = value;
        }
        public bool ShouldSerializeCollateralOver() => __pbn__CollateralOver != null;
        public void ResetCollateralOver() => __pbn__CollateralOver = null;
        /// <summary>
        /// Unset reads as false. Only ShouldSerializeCollateralOver shows whether the sender set
        /// it.
        /// </summary>
        private bool? __pbn__CollateralOver;

        /// <summary>
        /// Zero or less means no equity stop loss.
        /// </summary>
        [ProtoMember(8, Name = @"accountSlEquityThreshold")]
        public long AccountSlEquityThreshold
        {
            get => __pbn__AccountSlEquityThreshold.GetValueOrDefault();
            set => __pbn__AccountSlEquityThreshold = value;
        }
        public bool ShouldSerializeAccountSlEquityThreshold() => __pbn__AccountSlEquityThreshold != null;
        public void ResetAccountSlEquityThreshold() => __pbn__AccountSlEquityThreshold = null;
        /// <summary>
        /// When unset, the getter returns 0, which by the rule above also means no stop loss. Unset
        /// and disabled therefore read the same. With MoneyDigits 2, a value of 50000 means 500.00.
        /// </summary>
        private long? __pbn__AccountSlEquityThreshold;

        /// <summary>
        /// Required enum, written even when it holds the enum's zero value.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"followerStatus")]
        public ProtoCHStrategyFollowerStatus FollowerStatus { get; set; }

        [ProtoMember(10, Name = @"startCopingTimestamp")]
        public long StartCopingTimestamp
        {
            get => __pbn__StartCopingTimestamp.GetValueOrDefault();
            set => __pbn__StartCopingTimestamp = value;
        }
        public bool ShouldSerializeStartCopingTimestamp() => __pbn__StartCopingTimestamp != null;
        public void ResetStartCopingTimestamp() => __pbn__StartCopingTimestamp = null;
        /// <summary>
        /// Unset reads as 0. Log passes ShouldSerializeStartCopingTimestamp, so the builder can
        /// tell a missing start time from a real one.
        /// </summary>
        private long? __pbn__StartCopingTimestamp;

        [ProtoMember(11, Name = @"sendOwnStatement")]
        public bool SendOwnStatement
        {
            get => __pbn__SendOwnStatement.GetValueOrDefault();
            set => __pbn__SendOwnStatement = value;
        }
        public bool ShouldSerializeSendOwnStatement() => __pbn__SendOwnStatement != null;
        public void ResetSendOwnStatement() => __pbn__SendOwnStatement = null;
        /// <summary>
        /// Unset reads as false, with presence kept in the nullable backing.
        /// </summary>
        private bool? __pbn__SendOwnStatement;

        [ProtoMember(12, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            // Scale for AccountSlEquityThreshold, falling back to 2 when unset. A threshold of
            // 50000 means 500.00 at 2 digits, and 5.0000 at 4.
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// Logs in field-number order. Required members pass only value and name, and
        /// StartCopingTimestamp goes through TimestampProperty.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(StrategyFollowerId, nameof(StrategyFollowerId))
                .Property(StrategyProviderId, nameof(StrategyProviderId))
                .Property(StrategyProviderName, ShouldSerializeStrategyProviderName(), nameof(StrategyProviderName))
                .Property(PlantId, ShouldSerializePlantId(), nameof(PlantId))
                .Property(TraderLogin, nameof(TraderLogin))
                .Property(Environment, ShouldSerializeEnvironment(), nameof(Environment))
                .Property(CollateralOver, ShouldSerializeCollateralOver(), nameof(CollateralOver))
                .Property(AccountSlEquityThreshold, ShouldSerializeAccountSlEquityThreshold(), nameof(AccountSlEquityThreshold))
                .Property(FollowerStatus, nameof(FollowerStatus))
                .TimestampProperty(StartCopingTimestamp, ShouldSerializeStartCopingTimestamp(), nameof(StartCopingTimestamp))
                .Property(SendOwnStatement, ShouldSerializeSendOwnStatement(), nameof(SendOwnStatement))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
