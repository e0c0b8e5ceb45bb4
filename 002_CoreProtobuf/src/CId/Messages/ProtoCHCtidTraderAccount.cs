#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Core.Protobuf.CId.Messages
{

    // DebuggerDisplay formats the public getters, so an absent optional field shows its fallback
    // in the debugger (for example TraderAccountType shows HEDGED) and cannot be told apart from
    // one explicitly set to that value; use the ShouldSerialize methods to check presence.
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("AccountAccessRights:{AccountAccessRights};AccountLifetimeType:{AccountLifetimeType};AccountName:{AccountName};AccountSlEquityThreshold:{AccountSlEquityThreshold};AccountStatus:{AccountStatus};AvailableInSession:{AvailableInSession};Balance:{Balance};BalanceInUsd:{BalanceInUsd};BinaryOptionEnabled:{BinaryOptionEnabled};BrokerName:{BrokerName};BrokerTitle:{BrokerTitle};CtidTraderAccountId:{CtidTraderAccountId};Deleted:{Deleted};DepositCurrency:{DepositCurrency};DepositCurrencyDigits:{DepositCurrencyDigits};Environment:{Environment};GroupEnabled:{GroupEnabled};IsFakeSpreadBetting:{IsFakeSpreadBetting};IsFollowingDisabledInGroup:{IsFollowingDisabledInGroup};IsHidden:{IsHidden};IsProvidingDisabledInGroup:{IsProvidingDisabledInGroup};IsSubaccount:{IsSubaccount};IsVip:{IsVip};Leverage:{Leverage};LeverageInCents:{LeverageInCents};LimitedRisk:{LimitedRisk};Live:{Live};MoneyDigits:{MoneyDigits};OAuthBroker:{OAuthBroker};Online:{Online};OwnerNickname:{OwnerNickname};PlantId:{PlantId};PlantStatus:{PlantStatus};RegulatorName:{RegulatorName};SharedWith:{SharedWith};ShortBrokerTitle:{ShortBrokerTitle};SubaccountOf:{SubaccountOf};SwapFree:{SwapFree};TemporaryUnavailable:{TemporaryUnavailable};TotalMarginCalculationType:{TotalMarginCalculationType};TraderAccountType:{TraderAccountType};TraderId:{TraderId};TraderLogin:{TraderLogin};TraderRegistrationTimestamp:{TraderRegistrationTimestamp};TraderToken:{TraderToken};UserId:{UserId};UtcCreateTimestamp:{UtcCreateTimestamp}")]
    public class ProtoCHCtidTraderAccount : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IProtoMoneyDigits
    {
        // Holds wire fields whose numbers match no member here, so a message read and then written
        // again carries them through unchanged instead of dropping them.
        private global::ProtoBuf.IExtension __pbn__extensionData;
        // Explicit IExtensible implementation that protobuf-net calls when it meets an unknown
        // field; with createIfMissing false it can return null, and with true it allocates the
        // store into the field above by reference.
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        // Fields 1 to 7 are plain auto-properties with no nullable backing or ShouldSerialize
        // method, so presence is not tracked: a value of 0, false or null looks the same as one
        // that was never assigned. Because of this, Log passes no presence flag for them.
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ctidTraderAccountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long CtidTraderAccountId { get; set; }

        // PlantId, BrokerName, BrokerTitle and DepositCurrency are reference-typed required fields
        // and start as null on a new instance until assigned.
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        // TwosComplement is the ordinary protobuf varint form, not ZigZag, so a negative long here
        // takes the full ten bytes on the wire while small positive values stay short.
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"traderLogin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long TraderLogin { get; set; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"live")]
        public bool Live { get; set; }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"brokerName")]
        public string BrokerName { get; set; }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"brokerTitle")]
        public string BrokerTitle { get; set; }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"depositCurrency")]
        public string DepositCurrency { get; set; }

        // From here on each optional field keeps its value in a nullable backing field; null means
        // absent, and the fallback returned by the getter is never stored.
        private long? __pbn__TraderRegistrationTimestamp;
        [global::ProtoBuf.ProtoMember(8, Name = @"traderRegistrationTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long TraderRegistrationTimestamp
        {
            // An absent timestamp reads as 0, so callers that need to distinguish "unknown" from a
            // zero value must use ShouldSerializeTraderRegistrationTimestamp rather than the
            // getter.
            get { return __pbn__TraderRegistrationTimestamp ?? default; }
            set { __pbn__TraderRegistrationTimestamp = value; }
        }
        // protobuf-net looks up a public ShouldSerialize method matching the property name and
        // writes the field only when it returns true, so any explicit assignment, even of 0, puts
        // the field on the wire.
        public bool ShouldSerializeTraderRegistrationTimestamp() => __pbn__TraderRegistrationTimestamp.HasValue;
        // Clearing the backing value makes the getter fall back to 0 again and stops the field
        // from being written; it is the only way back to the absent state, since assigning 0
        // counts as present.
        public void ResetTraderRegistrationTimestamp() => __pbn__TraderRegistrationTimestamp = null;

        private int? __pbn__Leverage;
        [global::System.Obsolete]
        [global::ProtoBuf.ProtoMember(9, Name = @"leverage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Leverage
        {
            get { return __pbn__Leverage ?? default; }
            set { __pbn__Leverage = value; }
        }
        public bool ShouldSerializeLeverage() => __pbn__Leverage.HasValue;
        public void ResetLeverage() => __pbn__Leverage = null;

        // Balance is one of the four values Log sends through SecureProperty rather than Property;
        // the formatting applied there belongs to the builder.
        private long? __pbn__Balance;
        [global::ProtoBuf.ProtoMember(10, Name = @"balance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long Balance
        {
            get { return __pbn__Balance ?? default; }
            set { __pbn__Balance = value; }
        }
        public bool ShouldSerializeBalance() => __pbn__Balance.HasValue;
        public void ResetBalance() => __pbn__Balance = null;

        private bool? __pbn__Deleted;
        [global::System.Obsolete]
        [global::ProtoBuf.ProtoMember(11, Name = @"deleted")]
        public bool Deleted
        {
            get { return __pbn__Deleted ?? default; }
            set { __pbn__Deleted = value; }
        }
        public bool ShouldSerializeDeleted() => __pbn__Deleted.HasValue;
        public void ResetDeleted() => __pbn__Deleted = null;

        private bool? __pbn__Online;
        [global::ProtoBuf.ProtoMember(12, Name = @"online")]
        public bool Online
        {
            get { return __pbn__Online ?? default; }
            set { __pbn__Online = value; }
        }
        public bool ShouldSerializeOnline() => __pbn__Online.HasValue;
        public void ResetOnline() => __pbn__Online = null;

        private ProtoCHTraderAccountType? __pbn__TraderAccountType;
        // The DefaultValue attribute and the getter fallback both name HEDGED; they have to stay
        // in step, otherwise the value reported when absent and the declared default would differ.
        [global::System.ComponentModel.DefaultValue(ProtoCHTraderAccountType.HEDGED)]
        [global::ProtoBuf.ProtoMember(13, Name = @"traderAccountType")]
        public ProtoCHTraderAccountType TraderAccountType
        {
            // Example: a freshly created object reads HEDGED here while
            // ShouldSerializeTraderAccountType is false and nothing is written; after assigning
            // HEDGED explicitly the getter returns the same value but the field is now present and
            // gets written.
            get { return __pbn__TraderAccountType ?? ProtoCHTraderAccountType.HEDGED; }
            set { __pbn__TraderAccountType = value; }
        }
        // The comparison with null tests the same thing as HasValue used for the other optional
        // fields.
        public bool ShouldSerializeTraderAccountType() => __pbn__TraderAccountType != null;
        public void ResetTraderAccountType() => __pbn__TraderAccountType = null;

        private long? __pbn__AccountSlEquityThreshold;
        [global::ProtoBuf.ProtoMember(14, Name = @"accountSlEquityThreshold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long AccountSlEquityThreshold
        {
            get { return __pbn__AccountSlEquityThreshold ?? default; }
            set { __pbn__AccountSlEquityThreshold = value; }
        }
        public bool ShouldSerializeAccountSlEquityThreshold() => __pbn__AccountSlEquityThreshold.HasValue;
        public void ResetAccountSlEquityThreshold() => __pbn__AccountSlEquityThreshold = null;

        private long? __pbn__BalanceInUsd;
        [global::System.Obsolete]
        [global::ProtoBuf.ProtoMember(15, Name = @"balanceInUsd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long BalanceInUsd
        {
            get { return __pbn__BalanceInUsd ?? default; }
            set { __pbn__BalanceInUsd = value; }
        }
        public bool ShouldSerializeBalanceInUsd() => __pbn__BalanceInUsd.HasValue;
        public void ResetBalanceInUsd() => __pbn__BalanceInUsd = null;

        private ProtoCHPlantStatus? __pbn__PlantStatus;
        // Besides being obsolete, PlantStatus reads PLANT_STATUS_UNKNOWN whenever it was not
        // received or set.
        [global::System.Obsolete]
        [global::System.ComponentModel.DefaultValue(ProtoCHPlantStatus.PLANT_STATUS_UNKNOWN)]
        [global::ProtoBuf.ProtoMember(16, Name = @"plantStatus")]
        public ProtoCHPlantStatus PlantStatus
        {
            get { return __pbn__PlantStatus ?? ProtoCHPlantStatus.PLANT_STATUS_UNKNOWN; }
            set { __pbn__PlantStatus = value; }
        }
        public bool ShouldSerializePlantStatus() => __pbn__PlantStatus != null;
        public void ResetPlantStatus() => __pbn__PlantStatus = null;

        // UtcCreateTimestamp, like TraderRegistrationTimestamp, goes to the log through
        // TimestampProperty rather than Property, so the builder gets the chance to render it as a
        // time instead of a raw long.
        private long? __pbn__UtcCreateTimestamp;
        [global::ProtoBuf.ProtoMember(19, Name = @"utcCreateTimestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long UtcCreateTimestamp
        {
            get { return __pbn__UtcCreateTimestamp ?? default; }
            set { __pbn__UtcCreateTimestamp = value; }
        }
        public bool ShouldSerializeUtcCreateTimestamp() => __pbn__UtcCreateTimestamp.HasValue;
        public void ResetUtcCreateTimestamp() => __pbn__UtcCreateTimestamp = null;

        private bool? __pbn__LimitedRisk;
        [global::ProtoBuf.ProtoMember(20, Name = @"limitedRisk")]
        public bool LimitedRisk
        {
            get { return __pbn__LimitedRisk ?? default; }
            set { __pbn__LimitedRisk = value; }
        }
        public bool ShouldSerializeLimitedRisk() => __pbn__LimitedRisk.HasValue;
        public void ResetLimitedRisk() => __pbn__LimitedRisk = null;

        private ProtoCHTraderAccountAccessRights? __pbn__AccountAccessRights;
        // An account with no accessRights field on the wire reads FULL_ACCESS, so code that
        // restricts behaviour by this value must treat absence as full access unless it checks
        // ShouldSerializeAccountAccessRights.
        [global::System.ComponentModel.DefaultValue(ProtoCHTraderAccountAccessRights.FULL_ACCESS)]
        [global::ProtoBuf.ProtoMember(21, Name = @"accountAccessRights")]
        public ProtoCHTraderAccountAccessRights AccountAccessRights
        {
            get { return __pbn__AccountAccessRights ?? ProtoCHTraderAccountAccessRights.FULL_ACCESS; }
            set { __pbn__AccountAccessRights = value; }
        }
        public bool ShouldSerializeAccountAccessRights() => __pbn__AccountAccessRights != null;
        public void ResetAccountAccessRights() => __pbn__AccountAccessRights = null;

        // GroupEnabled is the one boolean here whose fallback is true rather than false.
        private bool? __pbn__GroupEnabled;
        [global::System.ComponentModel.DefaultValue(true)]
        [global::ProtoBuf.ProtoMember(22, Name = @"groupEnabled")]
        public bool GroupEnabled
        {
            // Example: after ResetGroupEnabled the getter returns true and nothing is written;
            // setting false makes the field present and writes false, so false must always be set
            // explicitly.
            get { return __pbn__GroupEnabled ?? true; }
            set { __pbn__GroupEnabled = value; }
        }
        public bool ShouldSerializeGroupEnabled() => __pbn__GroupEnabled != null;
        public void ResetGroupEnabled() => __pbn__GroupEnabled = null;

        private ProtoCHCtidTraderAccountStatus? __pbn__AccountStatus;
        // When no status is present the getter yields CTID_TRADER_ACCOUNT_STATUS_DELETED, not an
        // active state, so an account whose message lacks field 23 reads as deleted through this
        // property.
        [global::System.ComponentModel.DefaultValue(ProtoCHCtidTraderAccountStatus.CTID_TRADER_ACCOUNT_STATUS_DELETED)]
        [global::ProtoBuf.ProtoMember(23, Name = @"accountStatus")]
        public ProtoCHCtidTraderAccountStatus AccountStatus
        {
            get { return __pbn__AccountStatus ?? ProtoCHCtidTraderAccountStatus.CTID_TRADER_ACCOUNT_STATUS_DELETED; }
            set { __pbn__AccountStatus = value; }
        }
        public bool ShouldSerializeAccountStatus() => __pbn__AccountStatus != null;
        public void ResetAccountStatus() => __pbn__AccountStatus = null;

        private bool? __pbn__SwapFree;
        [global::ProtoBuf.ProtoMember(24, Name = @"swapFree")]
        public bool SwapFree
        {
            get { return __pbn__SwapFree ?? default; }
            set { __pbn__SwapFree = value; }
        }
        public bool ShouldSerializeSwapFree() => __pbn__SwapFree.HasValue;
        public void ResetSwapFree() => __pbn__SwapFree = null;

        private bool? __pbn__BinaryOptionEnabled;
        // The declared default false matches the getter's default(bool), so the attribute changes
        // nothing about what is read when the field is absent.
        [global::System.ComponentModel.DefaultValue(false)]
        [global::ProtoBuf.ProtoMember(25, Name = @"binaryOptionEnabled")]
        public bool BinaryOptionEnabled
        {
            get { return __pbn__BinaryOptionEnabled ?? default; }
            set { __pbn__BinaryOptionEnabled = value; }
        }
        public bool ShouldSerializeBinaryOptionEnabled() => __pbn__BinaryOptionEnabled.HasValue;
        public void ResetBinaryOptionEnabled() => __pbn__BinaryOptionEnabled = null;

        // LeverageInCents is a separate wire field from the obsolete Leverage (field 9); the two
        // are stored and written independently and nothing here keeps them consistent.
        private int? __pbn__LeverageInCents;
        [global::ProtoBuf.ProtoMember(26, Name = @"leverageInCents", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LeverageInCents
        {
            get { return __pbn__LeverageInCents ?? default; }
            set { __pbn__LeverageInCents = value; }
        }
        public bool ShouldSerializeLeverageInCents() => __pbn__LeverageInCents.HasValue;
        public void ResetLeverageInCents() => __pbn__LeverageInCents = null;

        private bool? __pbn__IsVip;
        [global::ProtoBuf.ProtoMember(27, Name = @"isVip")]
        public bool IsVip
        {
            get { return __pbn__IsVip ?? default; }
            set { __pbn__IsVip = value; }
        }
        public bool ShouldSerializeIsVip() => __pbn__IsVip.HasValue;
        public void ResetIsVip() => __pbn__IsVip = null;

        private long? __pbn__UserId;
        [global::ProtoBuf.ProtoMember(28, Name = @"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long UserId
        {
            get { return __pbn__UserId ?? default; }
            set { __pbn__UserId = value; }
        }
        public bool ShouldSerializeUserId() => __pbn__UserId.HasValue;
        public void ResetUserId() => __pbn__UserId = null;

        private long? __pbn__TraderId;
        [global::ProtoBuf.ProtoMember(29, Name = @"traderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long TraderId
        {
            get { return __pbn__TraderId ?? default; }
            set { __pbn__TraderId = value; }
        }
        public bool ShouldSerializeTraderId() => __pbn__TraderId.HasValue;
        public void ResetTraderId() => __pbn__TraderId = null;

        private bool? __pbn__IsSubaccount;
        // IsSubaccount is obsolete while SubaccountOf (field 31) is not; they are independent
        // fields and a message may carry either, both or neither.
        [global::System.Obsolete]
        [global::ProtoBuf.ProtoMember(30, Name = @"isSubaccount")]
        public bool IsSubaccount
        {
            get { return __pbn__IsSubaccount ?? default; }
            set { __pbn__IsSubaccount = value; }
        }
        public bool ShouldSerializeIsSubaccount() => __pbn__IsSubaccount.HasValue;
        public void ResetIsSubaccount() => __pbn__IsSubaccount = null;

        private long? __pbn__SubaccountOf;
        [global::ProtoBuf.ProtoMember(31, Name = @"subaccountOf", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long SubaccountOf
        {
            get { return __pbn__SubaccountOf ?? default; }
            set { __pbn__SubaccountOf = value; }
        }
        public bool ShouldSerializeSubaccountOf() => __pbn__SubaccountOf.HasValue;
        public void ResetSubaccountOf() => __pbn__SubaccountOf = null;

        // String fields use null in the backing field for absence and return an empty string from
        // the getter, so callers never get null back; assigning null is the same as calling the
        // matching Reset method.
        private string __pbn__RegulatorName;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(32, Name = @"regulatorName")]
        public string RegulatorName
        {
            get { return __pbn__RegulatorName ?? ""; }
            set { __pbn__RegulatorName = value; }
        }
        // An assigned empty string still counts as present and is written, while an absent value
        // is not, even though both read back the same through the getter.
        public bool ShouldSerializeRegulatorName() => __pbn__RegulatorName != null;
        public void ResetRegulatorName() => __pbn__RegulatorName = null;

        private ProtoCIDTotalMarginCalculationType? __pbn__TotalMarginCalculationType;
        // An absent value reads as MARGIN_MAX, again matched by the DefaultValue attribute.
        [global::System.ComponentModel.DefaultValue(ProtoCIDTotalMarginCalculationType.MARGIN_MAX)]
        [global::ProtoBuf.ProtoMember(33, Name = @"totalMarginCalculationType")]
        public ProtoCIDTotalMarginCalculationType TotalMarginCalculationType
        {
            get { return __pbn__TotalMarginCalculationType ?? ProtoCIDTotalMarginCalculationType.MARGIN_MAX; }
            set { __pbn__TotalMarginCalculationType = value; }
        }
        public bool ShouldSerializeTotalMarginCalculationType() => __pbn__TotalMarginCalculationType != null;
        public void ResetTotalMarginCalculationType() => __pbn__TotalMarginCalculationType = null;

        private bool? __pbn__IsFollowingDisabledInGroup;
        [global::System.ComponentModel.DefaultValue(false)]
        [global::ProtoBuf.ProtoMember(34, Name = @"isFollowingDisabledInGroup")]
        public bool IsFollowingDisabledInGroup
        {
            get { return __pbn__IsFollowingDisabledInGroup ?? default; }
            set { __pbn__IsFollowingDisabledInGroup = value; }
        }
        public bool ShouldSerializeIsFollowingDisabledInGroup() => __pbn__IsFollowingDisabledInGroup.HasValue;
        public void ResetIsFollowingDisabledInGroup() => __pbn__IsFollowingDisabledInGroup = null;

        private bool? __pbn__IsProvidingDisabledInGroup;
        [global::System.ComponentModel.DefaultValue(false)]
        [global::ProtoBuf.ProtoMember(35, Name = @"isProvidingDisabledInGroup")]
        public bool IsProvidingDisabledInGroup
        {
            get { return __pbn__IsProvidingDisabledInGroup ?? default; }
            set { __pbn__IsProvidingDisabledInGroup = value; }
        }
        public bool ShouldSerializeIsProvidingDisabledInGroup() => __pbn__IsProvidingDisabledInGroup.HasValue;
        public void ResetIsProvidingDisabledInGroup() => __pbn__IsProvidingDisabledInGroup = null;

        private bool? __pbn__IsHidden;
        [global::System.ComponentModel.DefaultValue(false)]
        [global::ProtoBuf.ProtoMember(36, Name = @"isHidden")]
        public bool IsHidden
        {
            get { return __pbn__IsHidden ?? default; }
            set { __pbn__IsHidden = value; }
        }
        public bool ShouldSerializeIsHidden() => __pbn__IsHidden.HasValue;
        public void ResetIsHidden() => __pbn__IsHidden = null;

        private bool? __pbn__IsFakeSpreadBetting;
        [global::System.ComponentModel.DefaultValue(false)]
        [global::ProtoBuf.ProtoMember(37, Name = @"isFakeSpreadBetting")]
        public bool IsFakeSpreadBetting
        {
            get { return __pbn__IsFakeSpreadBetting ?? default; }
            set { __pbn__IsFakeSpreadBetting = value; }
        }
        public bool ShouldSerializeIsFakeSpreadBetting() => __pbn__IsFakeSpreadBetting.HasValue;
        public void ResetIsFakeSpreadBetting() => __pbn__IsFakeSpreadBetting = null;

        private string __pbn__AccountName;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(38, Name = @"accountName")]
        public string AccountName
        {
            get { return __pbn__AccountName ?? ""; }
            set { __pbn__AccountName = value; }
        }
        public bool ShouldSerializeAccountName() => __pbn__AccountName != null;
        public void ResetAccountName() => __pbn__AccountName = null;

        private string __pbn__Environment;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(39, Name = @"environment")]
        public string Environment
        {
            get { return __pbn__Environment ?? ""; }
            set { __pbn__Environment = value; }
        }
        public bool ShouldSerializeEnvironment() => __pbn__Environment != null;
        public void ResetEnvironment() => __pbn__Environment = null;

        // MoneyDigits is unsigned, so the TwosComplement format here is just a plain varint; an
        // absent value reads as 0.
        private uint? __pbn__MoneyDigits;
        [global::ProtoBuf.ProtoMember(40, Name = @"moneyDigits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint MoneyDigits
        {
            get { return __pbn__MoneyDigits ?? default; }
            set { __pbn__MoneyDigits = value; }
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits.HasValue;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

        // DepositCurrencyDigits is stored independently of MoneyDigits, and neither property is
        // derived from the other.
        private uint? __pbn__DepositCurrencyDigits;
        [global::ProtoBuf.ProtoMember(41, Name = @"depositCurrencyDigits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint DepositCurrencyDigits
        {
            get { return __pbn__DepositCurrencyDigits ?? default; }
            set { __pbn__DepositCurrencyDigits = value; }
        }
        public bool ShouldSerializeDepositCurrencyDigits() => __pbn__DepositCurrencyDigits.HasValue;
        public void ResetDepositCurrencyDigits() => __pbn__DepositCurrencyDigits = null;

        private string __pbn__SharedWith;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(42, Name = @"sharedWith")]
        public string SharedWith
        {
            get { return __pbn__SharedWith ?? ""; }
            set { __pbn__SharedWith = value; }
        }
        public bool ShouldSerializeSharedWith() => __pbn__SharedWith != null;
        public void ResetSharedWith() => __pbn__SharedWith = null;

        private bool? __pbn__TemporaryUnavailable;
        [global::ProtoBuf.ProtoMember(43, Name = @"temporaryUnavailable")]
        public bool TemporaryUnavailable
        {
            get { return __pbn__TemporaryUnavailable ?? default; }
            set { __pbn__TemporaryUnavailable = value; }
        }
        public bool ShouldSerializeTemporaryUnavailable() => __pbn__TemporaryUnavailable.HasValue;
        public void ResetTemporaryUnavailable() => __pbn__TemporaryUnavailable = null;

        private bool? __pbn__OAuthBroker;
        [global::ProtoBuf.ProtoMember(44, Name = @"oAuthBroker")]
        public bool OAuthBroker
        {
            get { return __pbn__OAuthBroker ?? default; }
            set { __pbn__OAuthBroker = value; }
        }
        public bool ShouldSerializeOAuthBroker() => __pbn__OAuthBroker.HasValue;
        public void ResetOAuthBroker() => __pbn__OAuthBroker = null;

        // OwnerNickname is one of the values Log routes through SecureProperty.
        private string __pbn__OwnerNickname;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(45, Name = @"ownerNickname")]
        public string OwnerNickname
        {
            get { return __pbn__OwnerNickname ?? ""; }
            set { __pbn__OwnerNickname = value; }
        }
        public bool ShouldSerializeOwnerNickname() => __pbn__OwnerNickname != null;
        public void ResetOwnerNickname() => __pbn__OwnerNickname = null;

        private bool? __pbn__AvailableInSession;
        [global::ProtoBuf.ProtoMember(46, Name = @"availableInSession")]
        public bool AvailableInSession
        {
            get { return __pbn__AvailableInSession ?? default; }
            set { __pbn__AvailableInSession = value; }
        }
        public bool ShouldSerializeAvailableInSession() => __pbn__AvailableInSession.HasValue;
        public void ResetAvailableInSession() => __pbn__AvailableInSession = null;

        // TraderToken, like OwnerNickname and the two balance fields, goes through SecureProperty
        // in Log rather than Property.
        private string __pbn__TraderToken;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(47, Name = @"traderToken")]
        public string TraderToken
        {
            get { return __pbn__TraderToken ?? ""; }
            set { __pbn__TraderToken = value; }
        }
        public bool ShouldSerializeTraderToken() => __pbn__TraderToken != null;
        public void ResetTraderToken() => __pbn__TraderToken = null;

        private string __pbn__ShortBrokerTitle;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(48, Name = @"shortBrokerTitle")]
        public string ShortBrokerTitle
        {
            get { return __pbn__ShortBrokerTitle ?? ""; }
            set { __pbn__ShortBrokerTitle = value; }
        }
        public bool ShouldSerializeShortBrokerTitle() => __pbn__ShortBrokerTitle != null;
        public void ResetShortBrokerTitle() => __pbn__ShortBrokerTitle = null;

        // The last optional field; an absent value reads as UNLIMITED.
        private ProtoAccountLifetimeType? __pbn__AccountLifetimeType;
        [global::System.ComponentModel.DefaultValue(ProtoAccountLifetimeType.UNLIMITED)]
        [global::ProtoBuf.ProtoMember(49, Name = @"accountLifetimeType")]
        public ProtoAccountLifetimeType AccountLifetimeType
        {
            get { return __pbn__AccountLifetimeType ?? ProtoAccountLifetimeType.UNLIMITED; }
            set { __pbn__AccountLifetimeType = value; }
        }
        public bool ShouldSerializeAccountLifetimeType() => __pbn__AccountLifetimeType != null;
        public void ResetAccountLifetimeType() => __pbn__AccountLifetimeType = null;

        // Explicit ILoggableProtoObject implementation, reachable only through the interface,
        // which feeds each property to the builder as one fluent chain.
        void global::Core.Protobuf.Common.ILoggableProtoObject.Log(global::Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            // Properties are listed alphabetically rather than by field number, so a new field has
            // to be slotted in by name. Optional fields pass their ShouldSerialize result, letting
            // the builder tell absent from default values, while the seven required ones use the
            // overload without a flag. Balance, BalanceInUsd, OwnerNickname and TraderToken use
            // SecureProperty, and the two timestamps use TimestampProperty. Reading the obsolete
            // properties here is what needs the CS0612 suppression.
            builder
                .Property(AccountAccessRights, ShouldSerializeAccountAccessRights(), nameof(AccountAccessRights))
                .Property(AccountLifetimeType, ShouldSerializeAccountLifetimeType(), nameof(AccountLifetimeType))
                .Property(AccountName, ShouldSerializeAccountName(), nameof(AccountName))
                .Property(AccountSlEquityThreshold, ShouldSerializeAccountSlEquityThreshold(), nameof(AccountSlEquityThreshold))
                .Property(AccountStatus, ShouldSerializeAccountStatus(), nameof(AccountStatus))
                .Property(AvailableInSession, ShouldSerializeAvailableInSession(), nameof(AvailableInSession))
                .SecureProperty(Balance, ShouldSerializeBalance(), nameof(Balance))
                .SecureProperty(BalanceInUsd, ShouldSerializeBalanceInUsd(), nameof(BalanceInUsd))
                .Property(BinaryOptionEnabled, ShouldSerializeBinaryOptionEnabled(), nameof(BinaryOptionEnabled))
                .Property(BrokerName, nameof(BrokerName))
                .Property(BrokerTitle, nameof(BrokerTitle))
                .Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(Deleted, ShouldSerializeDeleted(), nameof(Deleted))
                .Property(DepositCurrency, nameof(DepositCurrency))
                .Property(DepositCurrencyDigits, ShouldSerializeDepositCurrencyDigits(), nameof(DepositCurrencyDigits))
                .Property(Environment, ShouldSerializeEnvironment(), nameof(Environment))
                .Property(GroupEnabled, ShouldSerializeGroupEnabled(), nameof(GroupEnabled))
                .Property(IsFakeSpreadBetting, ShouldSerializeIsFakeSpreadBetting(), nameof(IsFakeSpreadBetting))
                .Property(IsFollowingDisabledInGroup, ShouldSerializeIsFollowingDisabledInGroup(), nameof(IsFollowingDisabledInGroup))
                .Property(IsHidden, ShouldSerializeIsHidden(), nameof(IsHidden))
                .Property(IsProvidingDisabledInGroup, ShouldSerializeIsProvidingDisabledInGroup(), nameof(IsProvidingDisabledInGroup))
                .Property(IsSubaccount, ShouldSerializeIsSubaccount(), nameof(IsSubaccount))
                .Property(IsVip, ShouldSerializeIsVip(), nameof(IsVip))
                .Property(Leverage, ShouldSerializeLeverage(), nameof(Leverage))
                .Property(LeverageInCents, ShouldSerializeLeverageInCents(), nameof(LeverageInCents))
                .Property(LimitedRisk, ShouldSerializeLimitedRisk(), nameof(LimitedRisk))
                .Property(Live, nameof(Live))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
                .Property(OAuthBroker, ShouldSerializeOAuthBroker(), nameof(OAuthBroker))
                .Property(Online, ShouldSerializeOnline(), nameof(Online))
                .SecureProperty(OwnerNickname, ShouldSerializeOwnerNickname(), nameof(OwnerNickname))
                .Property(PlantId, nameof(PlantId))
                .Property(PlantStatus, ShouldSerializePlantStatus(), nameof(PlantStatus))
                .Property(RegulatorName, ShouldSerializeRegulatorName(), nameof(RegulatorName))
                .Property(SharedWith, ShouldSerializeSharedWith(), nameof(SharedWith))
                .Property(ShortBrokerTitle, ShouldSerializeShortBrokerTitle(), nameof(ShortBrokerTitle))
                .Property(SubaccountOf, ShouldSerializeSubaccountOf(), nameof(SubaccountOf))
                .Property(SwapFree, ShouldSerializeSwapFree(), nameof(SwapFree))
                .Property(TemporaryUnavailable, ShouldSerializeTemporaryUnavailable(), nameof(TemporaryUnavailable))
                .Property(TotalMarginCalculationType, ShouldSerializeTotalMarginCalculationType(), nameof(TotalMarginCalculationType))
                .Property(TraderAccountType, ShouldSerializeTraderAccountType(), nameof(TraderAccountType))
                .Property(TraderId, ShouldSerializeTraderId(), nameof(TraderId))
                .Property(TraderLogin, nameof(TraderLogin))
                .TimestampProperty(TraderRegistrationTimestamp, ShouldSerializeTraderRegistrationTimestamp(), nameof(TraderRegistrationTimestamp))
                .SecureProperty(TraderToken, ShouldSerializeTraderToken(), nameof(TraderToken))
                .Property(UserId, ShouldSerializeUserId(), nameof(UserId))
                .TimestampProperty(UtcCreateTimestamp, ShouldSerializeUtcCreateTimestamp(), nameof(UtcCreateTimestamp));
        }
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
