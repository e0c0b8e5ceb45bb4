#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Core.Protobuf.Server.Common
{

    /// <summary>
    /// Values are written to the wire as numbers, so renumbering or reusing a member breaks peers
    /// built from the same contract. Codes fall into bands: 0-12 general, 64-66 account, 128 and up
    /// trade and session results.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoResultCode
    {
        /// <summary>
        /// Zero is the default protobuf-net assumes for an unset field, so a response without an
        /// explicit code reads as success.
        /// </summary>
        RET_OK = 0,
        RET_OK_NONE = 1,
        RET_ERROR = 2,
        RET_INVALID_DATA = 3,
        RET_TECH_PROBLEM = 4,
        RET_OLD_VERSION = 5,
        RET_NO_CONNECT = 6,
        RET_NOT_ENOUGH_RIGHTS = 7,
        RET_TOO_FREQUENT = 8,
        RET_MALFUNCTION = 9,
        RET_GENERATE_KEY = 10,
        RET_SECURITY_SESSION = 11,
        RET_NO_SUCH_LOGIN = 12,
        RET_ACCOUNT_DISABLED = 64,
        RET_BAD_ACCOUNT_INFO = 65,
        RET_PUBLIC_KEY_MISSING = 66,
        RET_TRADE_TIMEOUT = 128,
        RET_TRADE_BAD_PRICES = 129,
        RET_TRADE_BAD_STOPS = 130,
        RET_TRADE_BAD_VOLUME = 131,
        RET_TRADE_MARKET_CLOSED = 132,
        RET_TRADE_DISABLE = 133,
        RET_TRADE_NO_MONEY = 134,
        RET_TRADE_PRICE_CHANGED = 135,
        RET_TRADE_BROKER_BUSY = 136,
        RET_TRADE_REQUOTE = 137,
        RET_TRADE_ORDER_LOCKED = 138,
        RET_TRADE_LONG_ONLY = 139,
        RET_TRADE_TOO_MANY_REQ = 140,
        RET_TRADE_ACCEPTED = 141,
        RET_TRADE_PROCESS = 142,
        RET_TRADE_USER_CANCEL = 143,
        RET_TRADE_MODIFY_DENIED = 144,
        RET_TRADE_CONTEXT_BUSY = 145,
        RET_TRADE_EXPIRATION_DENIED = 146,
        RET_TRADE_TOO_MANY_ORDERS = 147,
        RET_TRADE_HEDGE_PROHIBITED = 148,
        RET_TRADE_MAX_EXPOSURE_REACHED = 149,
        RET_PENDING_EXECUTION = 150,
        /// <summary>
        /// Error for trader connection with IsSubscribedToSpotEvents = true
        /// </summary>
        RET_FORBID_WITH_SUBSCRIPTION_ENABLED = 151,
        RET_NOT_SUBSCRIBED_TO_SPOTS = 152,
        RET_DAILY_EQUITY_NOT_FOUND = 153,
        RET_STRATEGY_NOT_FOUND = 154,
        RET_NOT_SUBSCRIBED_TO_DEPTHS = 155,
        /// <summary>
        /// The reserved members hold their numbers so that later codes cannot take them and be read
        /// as something else by older peers.
        /// </summary>
        RET_RESERVED_1 = 156,
        RET_RESERVED_2 = 157,
        RET_RESERVED_3 = 158,
        /// <summary>
        /// The value 159 is not defined here; a peer that receives it gets a number with no named
        /// member rather than an error.
        /// </summary>
        RET_TOKEN_REVOKED = 160,
        RET_TOKEN_EXPIRED = 161,
        RET_ACCESS_DENIED = 162,
        INVALID_REQUEST = 163,
        ALREADY_LOGGED_IN = 164,
    }

    /// <summary>
    /// Each permission is a single numbered value, not a bit flag, so permission sets have to be
    /// carried as lists of values and cannot be combined with bitwise OR.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoManagerPermission
    {
        ROLE_TRADER_READ = 1,
        ROLE_TRADER_CREATE = 2,
        ROLE_TRADER_EDIT = 3,
        ROLE_TRADER_DELETE = 4,
        ROLE_TRADER_CASHIER = 5,
        ROLE_TRADER_CHANGE_PASSWORD = 6,
        ROLE_TRADER_VIEWALL = 7,
        ROLE_TRADER_PHONE_TRADING = 8,
        ROLE_TRADER_BONUS_CASHIER = 9,
        ROLE_MANAGER_READ = 10,
        ROLE_MANAGER_CREATE = 11,
        ROLE_MANAGER_EDIT = 12,
        ROLE_MANAGER_DELETE = 13,
        ROLE_MANAGER_CHANGE_PASSWORD = 14,
        /// <summary>
        /// Gives permission to make manual deals with high volume
        /// </summary>
        ROLE_FORCE_TRADING = 15,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_GROUP_READ = 20,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_GROUP_CREATE = 21,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_GROUP_EDIT = 22,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_GROUP_DELETE = 23,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_GROUPS_SUPERVISOR = 24,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_MANAGERS_SUPERVISOR = 25,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_PRICE_STREAM_EDIT = 32,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_SYMBOL_EDIT = 41,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_SETTINGS_READ = 50,
        /// <summary>
        /// Unlike the read permission next to it, this value carries no "not implemented" note, so
        /// it may be checked even when the read permission is not.
        /// </summary>
        ROLE_SETTINGS_EDIT = 51,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_HISTORICAL_DATA_READ = 100,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_HISTORICAL_DATA_IMPORT = 101,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_HISTORICAL_DATA_EXPORT = 102,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_HISTORICAL_DATA_ADD_BAR = 103,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_HISTORICAL_DATA_EDIT_BAR = 104,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_HISTORICAL_DATA_DELETE_BAR = 105,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_REPORT_READ = 110,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_REPORT_EXPORT = 111,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_JOURNAL_READ = 120,
        ROLE_JOURNAL_EXPORT = 121,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_ORDER_READ = 130,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_ORDER_EXPORT = 131,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_POSITION_READ = 140,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_POSITION_EXPORT = 141,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_TRADING_HISTORY_READ = 150,
        /// <summary>
        /// Not implemented and not used
        /// </summary>
        ROLE_TRADING_HISTORY_EXPORT = 151,
        /// <summary>
        /// From here on the values are not described as unimplemented; the gaps in the numbering,
        /// such as 162-169 or 192-193, stay free and should not be filled with unrelated meanings.
        /// </summary>
        ROLE_LIQUIDITY_READ = 160,
        ROLE_LIQUIDITY_EDIT = 161,
        ROLE_EXPOSURE_READ = 170,
        ROLE_INTEGRATION_READ = 180,
        ROLE_ASSET_CLASS_EDIT = 181,
        ROLE_PB_SETTING_READ = 190,
        ROLE_PB_SETTING_WRITE = 191,
        ROLE_PRICE_FILTER_EDIT = 194,
        ROLE_TRADER_INTRODUCING_BROKER = 195,
        ROLE_GIVE_UP_REPORT_READ = 196,
        ROLE_GUI_SETTINGS_EDIT = 197,
        ROLE_REPORT = 198,
        ROLE_DEALING = 199,
        ROLE_ENTITY_BOOK_READ = 201,
        ROLE_FUNNEL_READ = 202,
        ROLE_FUNNEL_EDIT = 203,
        ROLE_HOOK_READ = 204,
        ROLE_HOOK_EDIT = 205,
        ROLE_WITHDRAWAL_REQUEST_READ = 206,
        ROLE_WITHDRAWAL_REQUEST_EDIT = 207,
        ROLE_KYC_READ = 208,
        ROLE_KYC_EDIT = 209,
        ROLE_MARKETING_LINKS_READ = 210,
        ROLE_MARKETING_LINKS_EDIT = 211,
        ROLE_USER_EXPORT = 212,
        ROLE_USER_DELETE = 213,
        ROLE_REGIONS_ADMIN = 214,
        ROLE_COPY_ADMIN = 215,
        ROLE_LIVECHAT = 216,
        ROLE_CTID_NOTIFICATIONS = 217,
        ROLE_PROFILES_EDIT = 218,
        ROLE_MARKETING_SEND_PUSH = 219,
        ROLE_MARKETING_SEND_BLOTTER_MESSAGE = 220,
        ROLE_MANAGER_CHANGE_OWN_PASSWORD = 221,
        ROLE_WHITE_LABELS_SUPERVISOR = 222,
        ROLE_REPORT_FULL_EDIT = 223,
        ROLE_PROP_EDIT = 224,
        ROLE_PROP_READ = 225,
        ROLE_USER_AUTH = 226,
        ROLE_COPY_PORTFOLIO = 227,
    }

    /// <summary>
    /// Setting kinds are keyed by fixed numbers with gaps, such as 1, 3, 4 and 6; new kinds must
    /// take unused numbers rather than close the gaps.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoServerSettingType
    {
        END_OF_DAY_TIME = 2,
        BOOK_B_ORDER_FILLING_STRATEGY = 5,
        PRICE_FILTERING_ENABLED = 7,
        DEPTH_THROTTLING_INTERVAL = 8,
        DEPTH_THROTTLING_ENABLED = 9,
        LIFETIME = 12,
        METHOD_OF_LIFETIME_CALCULATION = 13,
        EVERYONE_IS_IB = 14,
        ALWAYS_MANUAL_ENABLED = 15,
        MIN_GAP_TOLERANCE = 16,
        MAX_GAP_TOLERANCE = 17,
        MANUAL_DEAL_TIMEOUT = 18,
        EOD_REPORT_TIME = 19,
        MARGIN_RECALCULATION_TYPE = 21,
        ADDITIONAL_B_BOOK_DELAY_CHANNEL = 22,
        ADDITIONAL_B_BOOK_MIN_DELAY = 23,
        ADDITIONAL_B_BOOK_MAX_DELAY = 24,
        IB_REQUEST_AUTO_APPROVE = 25,
        AVAILABLE_TRADING_BOOK = 26,
        MANUAL_DEAL_TIMEOUT_ACTION = 27,
        MANAGER_DEAL_LIST_MAX_INTERVAL_DAYS = 28,
        PROP_TRADING = 29,
        LIFETIME_LIMITED_CREATION_FREE_DAYS = 30,
        DEFAULT_ACCOUNT_LIFETIME_TYPE = 31,
        LIFETIME_LIMITED_CREATION_DAYS = 32,
        LIFETIME_LIMITED_INACTIVITY_DAYS = 33,
    }

    /// <summary>
    /// Zero means the policy is off, and it is also the value a message carries when the field is
    /// absent.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoGSLExecutionPolicy
    {
        DISABLED = 0,
        ENABLED_DECLINE_IF_A_BOOK = 1,
        ENABLED_FORCE_B_BOOK = 2,
        ENABLED_EXECUTE_INTO_SYMBOL_BOOK = 3,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSubsystemType
    {
        SERVER = 1,
        FIX = 2,
        WS = 3,
        ADAPTER = 4,
        CID = 5,
        JM = 6,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoLogRecordType
    {
        REQUEST = 1,
        RESPONSE = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoMessageToTradeReactorType
    {
        MOVE_TRADER_VOLUMES_EVENT = 1,
    }

    /// <summary>
    /// Numbers 2 and 3 are both possible here, but only 1, 3, 4 and 5 are defined, so a peer must
    /// not assume the values run in sequence. The social enum of the same name further down uses a
    /// different numbering.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoCrudOperation
    {
        PROTO_CREATE = 1,
        PROTO_UPDATE = 3,
        PROTO_DELETE = 4,
        PROTO_UPDATE_DIFF = 5,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoLimitedRiskMarginCalculationStrategy
    {
        ACCORDING_TO_LEVERAGE = 0,
        ACCORDING_TO_GSL = 1,
        ACCORDING_TO_GSL_AND_LEVERAGE = 2,
    }

    /// <summary>
    /// NONE takes zero so an unset day is kept apart from a real one; days run 1 for Monday through
    /// 7 for Sunday, which is not the same as System.DayOfWeek, where Sunday is 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoDayOfWeek
    {
        NONE = 0,
        MONDAY = 1,
        TUESDAY = 2,
        WEDNESDAY = 3,
        THURSDAY = 4,
        FRIDAY = 5,
        SATURDAY = 6,
        SUNDAY = 7,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoManualDealReason
    {
        MANUAL_DEAL_REASON_ALWAYS_MANUAL = 1,
        MANUAL_DEAL_REASON_VOLUME = 2,
        MANUAL_DEAL_REASON_MAX_GAP_TOLERANCE = 3,
        MANUAL_DEAL_REASON_EMPTY_DOM = 4,
    }

    /// <summary>
    /// The zero value, and so the default when unset, is the reject-and-reset action, not
    /// execution.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoManualDealTimeoutAction
    {
        /// <summary>
        /// Reject trader order and reset manual dealing timer
        /// </summary>
        REJECT_RESET = 0,
        EXECUTE = 1,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoStopOutStrategy
    {
        MOST_MARGIN_USED_FIRST = 0,
        MOST_LOSING_FIRST = 1,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoQuoteType
    {
        BID = 1,
        ASK = 2,
        bid = BID,
        ask = ASK,
    }

    /// <summary>
    /// Deposit and withdrawal kinds are mixed together in number order, so the direction of a
    /// change cannot be found from a numeric range and has to come from the member itself.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoChangeBalanceType
    {
        BALANCE_DEPOSIT = 0,
        BALANCE_WITHDRAW = 1,
        BALANCE_CLOSE_POSITION = 2,
        BALANCE_DEPOSIT_STRATEGY_COMMISSION_INNER = 3,
        BALANCE_WITHDRAW_STRATEGY_COMMISSION_INNER = 4,
        BALANCE_DEPOSIT_IB_COMMISSIONS = 5,
        BALANCE_WITHDRAW_IB_SHARED_PERCENTAGE = 6,
        BALANCE_DEPOSIT_IB_SHARED_PERCENTAGE_FROM_SUB_IB = 7,
        BALANCE_DEPOSIT_IB_SHARED_PERCENTAGE_FROM_BROKER = 8,
        BALANCE_DEPOSIT_REBATE = 9,
        BALANCE_WITHDRAW_REBATE = 10,
        BALANCE_DEPOSIT_STRATEGY_COMMISSION_OUTER = 11,
        BALANCE_WITHDRAW_STRATEGY_COMMISSION_OUTER = 12,
        BALANCE_WITHDRAW_BONUS_COMPENSATION = 13,
        BALANCE_WITHDRAW_IB_SHARED_PERCENTAGE_TO_BROKER = 14,
        BALANCE_DEPOSIT_DIVIDENDS = 15,
        BALANCE_WITHDRAW_DIVIDENDS = 16,
        BALANCE_WITHDRAW_GSL_CHARGE = 17,
        BALANCE_WITHDRAW_ROLLOVER = 18,
        BALANCE_DEPOSIT_NONWITHDRAWABLE_BONUS = 19,
        BALANCE_WITHDRAW_NONWITHDRAWABLE_BONUS = 20,
        BALANCE_DEPOSIT_SWAP = 21,
        BALANCE_WITHDRAW_SWAP = 22,
        BALANCE_WITHDRAW_INVESTMENT_TO_STRATEGY = 23,
        BALANCE_DEPOSIT_FROM_INVESTOR = 24,
        BALANCE_DEPOSIT_RETURNED_INVESTMENT = 25,
        BALANCE_WITHDRAW_BY_INVESTOR = 26,
        BALANCE_DEPOSIT_MANAGEMENT_FEE = 27,
        BALANCE_WITHDRAW_MANAGEMENT_FEE = 28,
        BALANCE_DEPOSIT_PERFORMANCE_FEE = 29,
        BALANCE_WITHDRAW_FOR_SUBACCOUNT = 30,
        BALANCE_DEPOSIT_TO_SUBACCOUNT = 31,
        BALANCE_WITHDRAW_FROM_SUBACCOUNT = 32,
        BALANCE_DEPOSIT_FROM_SUBACCOUNT = 33,
        BALANCE_WITHDRAW_COPY_FEE = 34,
        BALANCE_WITHDRAW_INACTIVITY_FEE = 35,
        BALANCE_DEPOSIT_TRANSFER = 36,
        BALANCE_WITHDRAW_TRANSFER = 37,
        BALANCE_DEPOSIT_CONVERTED_BONUS = 38,
        BALANCE_DEPOSIT_NEGATIVE_BALANCE_PROTECTION = 39,
        /// <summary>
        /// The reserved values 40-42 keep their numbers taken so that later kinds do not reuse
        /// them.
        /// </summary>
        BALANCE_RESERVED_1 = 40,
        BALANCE_RESERVED_2 = 41,
        BALANCE_RESERVED_3 = 42,
        Deposit = BALANCE_DEPOSIT,
        Withdraw = BALANCE_WITHDRAW,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoChangeBonusType
    {
        BONUS_DEPOSIT = 0,
        BONUS_WITHDRAW = 1,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoDealType
    {
        MARKET_DEAL = 1,
        LIMIT_DEAL = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoDealStatus
    {
        FILLED = 2,
        PARTIALLY_FILLED = 3,
        REJECTED = 4,
        INTERNALLY_REJECTED = 5,
        ERROR = 6,
        MISSED = 7,
        Filled = FILLED,
        PartiallyFilled = PARTIALLY_FILLED,
        Rejected = REJECTED,
        Booked = 8,
        BookedFailed = 9,
        Cancelled = 10,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoTradeSide
    {
        BUY = 1,
        SELL = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoCommissionType
    {
        USD_PER_MILLION_USD = 1,
        USD_PER_LOT = 2,
        PERCENTAGE_OF_VALUE = 3,
        QUOTE_CCY_PER_LOT = 4,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSymbolBookType
    {
        SYMBOL_BOOK_TYPE_BOOK_A = 1,
        SYMBOL_BOOK_TYPE_BOOK_B = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoRoundingType
    {
        ROUND_MATH = 0,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoExecutionType
    {
        ORDER_ACCEPTED = 2,
        ORDER_FILLED = 3,
        ORDER_REPLACED = 4,
        ORDER_CANCELLED = 5,
        ORDER_EXPIRED = 6,
        ORDER_REJECTED = 7,
        ORDER_CANCEL_REJECTED = 8,
        SWAP = 9,
        DEPOSIT_WITHDRAW = 10,
        ORDER_PARTIAL_FILL = 11,
        BONUS_DEPOSIT_WITHDRAW = 12,
        OrderAccept = ORDER_ACCEPTED,
        orderaccepted = ORDER_ACCEPTED,
        OrderAmend = ORDER_REPLACED,
        OrderExec = ORDER_REPLACED,
        OrderCancel = ORDER_CANCELLED,
        ordercancelled = ORDER_CANCELLED,
        OrderExpire = ORDER_EXPIRED,
        orderexpired = ORDER_EXPIRED,
        OrderFilled = ORDER_FILLED,
        orderfilled = ORDER_FILLED,
        OrderReject = ORDER_REJECTED,
        orderrejected = ORDER_REJECTED,
        ordercancelrejected = ORDER_CANCEL_REJECTED,
        BalanceOperationExec = DEPOSIT_WITHDRAW,
        orderbroken = 13,
        PositionClose = 14,
        OrderUpgraded = 15,
        ExpirationTransformType = 16,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoMinCommissionType
    {
        CURRENCY = 1,
        QUOTE_CURRENCY = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSwapCalculationType
    {
        PIPS = 0,
        PERCENTAGE = 1,
        POINTS = 2,
        BYPOINTS = POINTS,
        INPERCENTAGE = PERCENTAGE,
        INMONEYBYPOINT = 3,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoTotalMarginCalculationType
    {
        MAX = 0,
        SUM = 1,
        NET = 2,
        NONE = 3,
        BY_MAX_LOSS = 4,
        ONLY_FOR_OPPOSITE_DIRECTION = 5,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSymbolDistanceType
    {
        SYMBOL_DISTANCE_IN_POINTS = 1,
        SYMBOL_DISTANCE_IN_PERCENTAGE = 2,
        minDistance = 3,
        maxDistance = 4,
        PROTO_SYMBOL_DISTANCE_TYPE_POINTS = SYMBOL_DISTANCE_IN_POINTS,
        PROTO_SYMBOL_DISTANCE_TYPE_PERCENTAGE = SYMBOL_DISTANCE_IN_PERCENTAGE,
    }

    /// <summary>
    /// Zero here is an obsolete status, so a message that leaves the status unset reads as the
    /// obsolete one, not as accepted.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoOrderStatus
    {
        [global::System.Obsolete]
        ORDER_STATUS_CREATED = 0,
        ORDER_STATUS_ACCEPTED = 1,
        ORDER_STATUS_FILLED = 2,
        ORDER_STATUS_REJECTED = 3,
        ORDER_STATUS_EXPIRED = 4,
        ORDER_STATUS_CANCELLED = 5,
        ORDER_STATUS_RESERVED = 6,
        NONE = ORDER_STATUS_CREATED,
        NEW = ORDER_STATUS_ACCEPTED,
        FILLED = ORDER_STATUS_FILLED,
        EXPIRED = ORDER_STATUS_EXPIRED,
        CANCELED = ORDER_STATUS_CANCELLED,
        PARTIALLY_FILLED = 7,
        CALCULATED = 8,
    }

    /// <summary>
    /// These members are ordinals, not minutes: M_15 is 11 and H_1 is 15, so the number cannot be
    /// used as a length of time. For example, M_10 = 10 matches its minutes only because the first
    /// ten happen to line up.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoTimeframe
    {
        M_1 = 1,
        M_2 = 2,
        M_3 = 3,
        M_4 = 4,
        M_5 = 5,
        M_6 = 6,
        M_7 = 7,
        M_8 = 8,
        M_9 = 9,
        M_10 = 10,
        M_15 = 11,
        M_20 = 12,
        M_30 = 13,
        M_45 = 14,
        H_1 = 15,
        H_2 = 16,
        H_3 = 17,
        H_4 = 18,
        H_6 = 19,
        H_8 = 20,
        H_12 = 21,
        D_1 = 22,
        D_2 = 23,
        D_3 = 24,
        W_1 = 25,
        MN_1 = 26,
    }

    /// <summary>
    /// Here the numeric value is the tick count itself, so T150 = 150 ticks per bar, unlike the
    /// ordinal timeframe enums.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoTickbarPeriod
    {
        T2 = 2,
        T3 = 3,
        T4 = 4,
        T5 = 5,
        T6 = 6,
        T7 = 7,
        T8 = 8,
        T9 = 9,
        T10 = 10,
        T15 = 15,
        T20 = 20,
        T25 = 25,
        T30 = 30,
        T40 = 40,
        T50 = 50,
        T60 = 60,
        T80 = 80,
        T90 = 90,
        T100 = 100,
        T150 = 150,
        T200 = 200,
        T250 = 250,
        T300 = 300,
        T500 = 500,
        T750 = 750,
        T1000 = 1000,
        TICKBAR_2 = T2,
        TICKBAR_3 = T3,
        TICKBAR_4 = T4,
        TICKBAR_5 = T5,
        TICKBAR_6 = T6,
        TICKBAR_7 = T7,
        TICKBAR_8 = T8,
        TICKBAR_9 = T9,
        TICKBAR_10 = T10,
        TICKBAR_15 = T15,
        TICKBAR_20 = T20,
        TICKBAR_25 = T25,
        TICKBAR_30 = T30,
        TICKBAR_40 = T40,
        TICKBAR_50 = T50,
        TICKBAR_60 = T60,
        TICKBAR_80 = T80,
        TICKBAR_90 = T90,
        TICKBAR_100 = T100,
        TICKBAR_150 = T150,
        TICKBAR_200 = T200,
        TICKBAR_250 = T250,
        TICKBAR_300 = T300,
        TICKBAR_500 = T500,
        TICKBAR_750 = T750,
        TICKBAR_1000 = T1000,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoOrderTriggerMethod
    {
        TRADE = 1,
        OPPOSITE = 2,
        DOUBLE_TRADE = 3,
        DOUBLE_OPPOSITE = 4,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoPositionStatus
    {
        POSITION_STATUS_OPEN = 1,
        POSITION_STATUS_CLOSED = 2,
        POSITION_STATUS_CREATED = 3,
        POSITION_STATUS_ERROR = 4,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoExecutionPolicy
    {
        BOOKA = 1,
        BOOKB = 2,
        BOOKA_WITH_CONDITION = 3,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoTrendbarType
    {
        REGULAR_OHLC = 0,
        HEIKIN_ASHI = 1,
    }

    /// <summary>
    /// Ordinals again, and numbered differently from ProtoTimeframe: M10 is 6 here but M_10 is 10
    /// there, so converting between the two needs an explicit mapping, not a cast.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoTrendbarPeriod
    {
        M1 = 1,
        M2 = 2,
        M3 = 3,
        M4 = 4,
        M5 = 5,
        M10 = 6,
        M15 = 7,
        M30 = 8,
        H1 = 9,
        H4 = 10,
        H12 = 11,
        D1 = 12,
        W1 = 13,
        MN1 = 14,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoOrderType
    {
        MARKET = 1,
        LIMIT = 2,
        STOP = 3,
        STOP_LOSS_TAKE_PROFIT = 4,
        MARKET_RANGE = 5,
        STOP_LIMIT = 6,
        Limit = LIMIT,
        Stop = STOP,
        StopLimit = STOP_LIMIT,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoTimeInForce
    {
        GOOD_TILL_DATE = 1,
        GOOD_TILL_CANCEL = 2,
        IMMEDIATE_OR_CANCEL = 3,
        FILL_OR_KILL = 4,
        MARKET_ON_OPEN = 5,
        ImmediateOrCancel = IMMEDIATE_OR_CANCEL,
    }

    /// <summary>
    /// Zero, and so the default when the field is unset, means public visibility.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoStrategyVisibility
    {
        PUBLIC = 0,
        PRIVATE = 1,
        HIDDEN = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoStrategySortOrder
    {
        PRICE = 0,
    }

    /// <summary>
    /// Zero is ENABLED, so a message without this field reads as trading enabled.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoTradingMode
    {
        ENABLED = 0,
        DISABLED_WITHOUT_PENDINGS_EXECUTION = 1,
        DISABLED_WITH_PENDINGS_EXECUTION = 2,
        CLOSE_ONLY_MODE = 3,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoRequestStatus
    {
        NEW = 0,
        APPROVED = 1,
        DECLINED = 2,
        CANCELLED = 3,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoGeneratingRate
    {
        MANUAL = 0,
        DAILY = 1,
        WEEKLY = 2,
        MONTHLY = 3,
    }
}
namespace Core.Protobuf.Server.Interfaces
{

    /// <summary>
    /// Timestamps are longs; the unit and whether the ends are inclusive are settled by the code
    /// that handles the request.
    /// </summary>
    public interface IProtoHistoryListReq
    {
        long FromTimestamp { get; set; }
        long ToTimestamp { get; set; }
    }

    /// <summary>
    /// The self-referencing constraint lets generic code create a T with new() and then set its id,
    /// for example building a request for id 42 without knowing the concrete message type.
    /// </summary>
    public interface IRequestableById<T> where T : class, IRequestableById<T>, new()
    {
        void SetId(long value);
    }

    public interface IProtoObjectWithUtcLastUpdateTimestamp
    {
        long UtcLastUpdateTimestamp { get; }
    }

    public interface IProtoPerGroupListRequest
    {
        long GroupId { get; set; }
    }

    public interface IProtoPerTraderListRequest
    {
        long TraderId { get; set; }
    }

    public interface IProtoPositionListRequest
    {
        long PositionId { get; set; }
    }

    /// <summary>
    /// Interface for all symbol messages
    /// </summary>
    public interface IProtoSymbol
    {
        /// <summary>
        /// Symbol category Id
        /// </summary>
        long SymbolCategoryId { get; }
        /// <summary>
        /// Sorting number in category
        /// </summary>
        double SortingNumber { get; }
    }

    /// <summary>
    /// The out variance lets a container of a derived message be used where a container of its base
    /// message type is expected.
    /// </summary>
    public interface IResponseContainer<out TProto> where TProto : class, new()
    {
        TProto GetResponse();
    }
}
namespace Core.Protobuf.Social
{
    /// <summary>
    /// Numbering starts at 1 with no zero member, so an unset field reads as 0, which has no name
    /// here.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLAlgoAccessChangeReason
    {
        /// <summary>
        /// finished redeem authorization flow
        /// </summary>
        REDEEMED = 1,
        /// <summary>
        /// manual/immediate revocation of access, or access time has ended
        /// </summary>
        REVOKED = 2,
        /// <summary>
        /// auth flow was dropped for some reason
        /// </summary>
        REJECTED = 3,
        /// <summary>
        /// from SLv1 only
        /// </summary>
        PURCHASED = 4,
        /// <summary>
        /// form SLv1 only
        /// </summary>
        REMOVED = 5,
        /// <summary>
        /// access was created for the account it was generated for
        /// </summary>
        OWN_CREATED = 6,
        /// <summary>
        /// access was created for a specific account via invitation flow
        /// </summary>
        INVITED = 7,
        /// <summary>
        /// from SLv1 only
        /// </summary>
        PACKED_FOR_USER = 8,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLAlgoInstanceStatus
    {
        STOPPED = 1,
        STARTING = 2,
        STARTED = 3,
        CRASHED = 4,
        DISCONNECTED = 5,
        DELETED = 6,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLAlgoType
    {
        BOT = 1,
        INDICATOR = 2,
        PLUGIN = 3,
        WEB_PLUGIN = 4,
        AlgoTypeBot = BOT,
        AlgoTypeCfd = INDICATOR,
        AlgoTypeAdviser = PLUGIN,
        AlgoTypeIndividual = WEB_PLUGIN,
    }

    /// <summary>
    /// The shared values 2-5 have the same numbers as in ProtoSLStatusReason; keep the two in step
    /// if either one changes.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoALStatusReason
    {
        /// <summary>
        /// stopped by trader through UI
        /// </summary>
        AL_STOPPED_ITSELF = 2,
        /// <summary>
        /// low balance on account
        /// </summary>
        AL_NOT_ENOUGH_MONEY = 3,
        /// <summary>
        /// throttling because of too many requests
        /// </summary>
        AL_TOO_MANY_REQUESTS = 4,
        AL_DEMO_LIMIT = 5,
    }

    /// <summary>
    /// Deprecated values 1-6 keep their numbers so stored or older messages still decode; new
    /// access should use OWN or INVITE.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLAlgoAccessType
    {
        /// <summary>
        /// deprecared: use Invite instead
        /// </summary>
        [global::System.Obsolete]
        PAY_ONCE_WITH_SOURCE_CODE = 1,
        /// <summary>
        /// deprecared
        /// </summary>
        [global::System.Obsolete]
        PAY_ONCE_WITHOUT_SOURCE_CODE = 2,
        /// <summary>
        /// deprecared
        /// </summary>
        [global::System.Obsolete]
        SUBSCRIPTION_MONTHLY = 3,
        /// <summary>
        /// deprecared
        /// </summary>
        [global::System.Obsolete]
        SUBSCRIPTION_YEARLY = 4,
        /// <summary>
        /// deprecared
        /// </summary>
        [global::System.Obsolete]
        INAPP_PURCHASE = 5,
        /// <summary>
        /// deprecared
        /// </summary>
        [global::System.Obsolete]
        COUPON = 6,
        OWN = 7,
        INVITE = 8,
    }

    /// <summary>
    /// Values 2-5 match ProtoALStatusReason, and 6 and up exist only here.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLStatusReason
    {
        /// <summary>
        /// stopped by trader through UI
        /// </summary>
        STOPPED_ITSELF = 2,
        /// <summary>
        /// low balance on account
        /// </summary>
        NOT_ENOUGH_MONEY = 3,
        /// <summary>
        /// throttling because of too many requests
        /// </summary>
        TOO_MANY_REQUESTS = 4,
        DEMO_LIMIT = 5,
        /// <summary>
        /// socialLimit has delited trading account
        /// </summary>
        ACCOUNT_UNAVAILABLE = 6,
        COUPON_REJECTED = 7,
        COUPON_REVOKED = 8,
        ALGO_DELETED = 9,
        MEMORY_USAGE = 10,
        CPU_USAGE = 11,
        TOO_MANY_RESTARTS = 12,
        PLATFORM = 13,
    }

    /// <summary>
    /// Unlike ProtoStrategyVisibility, PUBLIC is 1 here and there is no zero, so the two enums
    /// cannot be cast into each other.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLAlgoVisibility
    {
        PUBLIC = 1,
        HIDDEN = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLAlgoSortType
    {
        CREATE_TIMESTAMP_DESC = 1,
        DOWNLOADS_DESC = 2,
        STARTED_CLOUD_INSTANCES_DESC = 3,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLPictureSize
    {
        BIG = 1,
        MEDIUM = 2,
        SMALL = 3,
        MINI = 4,
        TINY = 5,
        /// <summary>
        /// Returned value from socialoft api if algo instance type is INDICATOR,
        /// in this case actual value is not used anywhere
        /// </summary>
        NONE = 6,
    }

    /// <summary>
    /// Codes 13-23 are numbered algo-tool errors whose meaning lives only in the summaries; those
    /// marked DISPLAY_FURTHER are meant to be shown further, those marked INTERNAL_ERROR are not.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLErrorCode
    {
        SOCIAL_CLIENT_NOT_AUTHENTICATED = 1,
        /// <summary>
        /// some numeric field has incorrect min/max values
        /// </summary>
        INCORRECT_BOUNDARIES = 2,
        ALREADY_SUBSCRIBED = 3,
        /// <summary>
        /// not a feature implemented yet
        /// </summary>
        OPERATION_NOT_ALLOWED = 4,
        /// <summary>
        /// if subscription was not found by ID or serverId+socialId adn user
        /// </summary>
        NOT_SUBSCRIBED = 5,
        /// <summary>
        /// coupon error - time expired
        /// </summary>
        COUPON_LINK_EXPIRED = 6,
        /// <summary>
        /// not errorneous / serious
        /// </summary>
        ENTITY_REJECTED = 7,
        /// <summary>
        /// from SLv1 only
        /// </summary>
        ACCOUNT_ALREADY_USES_CBOT = 8,
        /// <summary>
        /// algo name already taken, invite already registered for account
        /// </summary>
        ALREADY_EXISTS = 9,
        NOT_UNIQUE = 10,
        /// <summary>
        /// exceeded user or tooll limit on number of running in the cloud instances
        /// </summary>
        CLOUD_LIMIT = 11,
        ALGO_TOOL_NOT_AVAILABLE = 12,
        /// <summary>
        /// DISPLAY_FURTHER
        /// excess call stack in user logic
        /// </summary>
        ALGO_TOOL_ERROR_0 = 13,
        /// <summary>
        /// DISPLAY_FURTHER
        /// unsupported data type used in algo
        /// </summary>
        ALGO_TOOL_ERROR_1 = 14,
        /// <summary>
        /// DISPLAY_FURTHER
        /// struct size limit exceeded
        /// </summary>
        ALGO_TOOL_ERROR_2 = 15,
        /// <summary>
        /// DISPLAY_FURTHER
        /// unsupported API member
        /// </summary>
        ALGO_TOOL_ERROR_3 = 16,
        /// <summary>
        /// DISPLAY_FURTHER
        /// a memory limit exceeded
        /// </summary>
        ALGO_TOOL_ERROR_4 = 17,
        /// <summary>
        /// INTERNAL_ERROR
        /// uninitialized pointer accessed during power infer
        /// </summary>
        ALGO_TOOL_ERROR_5 = 18,
        /// <summary>
        /// DISPLAY_FURTHER
        /// execution time limit exceeded
        /// </summary>
        ALGO_TOOL_ERROR_6 = 19,
        /// <summary>
        /// DISPLAY_FURTHER
        /// limit on number of indicators/plotting panels exceeded
        /// </summary>
        ALGO_TOOL_ERROR_7 = 20,
        /// <summary>
        /// DISPLAY_FURTHER
        /// invalid algo property value, e.g. requested price stream is missing
        /// </summary>
        ALGO_TOOL_ERROR_8 = 21,
        /// <summary>
        /// DISPLAY_FURTHER
        /// protobuf deserialization error
        /// </summary>
        ALGO_TOOL_ERROR_9 = 22,
        /// <summary>
        /// INTERNAL_ERROR
        /// unexpected exception
        /// </summary>
        ALGO_TOOL_ERROR_10 = 23,
        FILE_UNAVAILABLE = 24,
        PROTECTED_FOR_USER_INVALID = 25,
        /// <summary>
        /// from SLv1 only
        /// </summary>
        TYPE_INVALID = 26,
        ALGO_FILE_INVALID = 27,
        /// <summary>
        /// thrown for almost all api calls from socialoft if neither version id not version number specified
        /// </summary>
        ALGO_VERSION_NOT_AVAILABLE = 28,
        /// <summary>
        /// js auth failed for some reason
        /// </summary>
        SOCIAL_CLIENT_AUTH_FAILURE = 29,
    }

    /// <summary>
    /// This numbering is not the same as ProtoCrudOperation: UPDATE_DIFF is 3 here and 5 there, and
    /// DELETE is 4 in both, so map between them by name, not by value.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLCrudOperation
    {
        CREATE = 1,
        UPDATE = 2,
        UPDATE_DIFF = 3,
        DELETE = 4,
        Create = CREATE,
        Update = UPDATE,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLFileType
    {
        BACKTESTING_REPORT_FULL = 1,
        BACKTESTING_REPORT_PREVIEW = 2,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLProfileSort
    {
        PIPS = 1,
        VOLUME = 2,
        USER_ID = 3,
        AUTHOR_RANK = 4,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoSLv1AlgoAccessType
    {
        OWNED = 1,
        SHARED = 2,
        RESTRICTED = 3,
    }

    [global::ProtoBuf.ProtoContract()]
    public enum ProtoALInternalInstanceStatus
    {
        CONSOLE_STARTED = 1,
        CONSOLE_STOPPED = 2,
        CONSOLE_CRASHED = 3,
    }
}
