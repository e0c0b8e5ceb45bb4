/*
 * Error codes numbered from 1 to 53 in one unbroken run, each a plain protobuf-net enum member.
 */
using ProtoBuf;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// Error codes of the trading server. They travel as text (the member name) in errorCode
    /// fields, so callers parse them by name; the numbers only order them.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCSErrorCode
    {
        /// <summary>
        /// No member has the value 0, so default(ProtoCSErrorCode) is not a named code and
        /// Enum.IsDefined returns false for it.
        /// </summary>
        TGG_INVALID_SESSION_ID = 1,
        TGG_HYSTERISIS = 2,
        INCORRECT_STOPOUT_LEVEL = 3,
        NOT_ENOUGH_MONEY = 4,
        INCORRECT_TP = 5,
        INCORRECT_QUANTITY = 6,
        INCORRECT_SL = 7,
        PRICE_UPDATED = 8,
        INCORRECT_PRICE = 9,
        INCORRECT_EXPIRATION = 10,
        POSITION_NOT_FOUND = 11,
        UNKNOWN_SYMBOL = 12,
        INTERNAL_SERVER_ERROR = 13,
        ALREADY_LOGGED_IN = 14,
        INVALID_ACCOUNT = 15,
        UNAUTHORIZED = 16,
        TRADING_BAN = 17,
        INCORRECT_ORDER_TRIGGER_FOR_CURRENT_MARKET_PRICE = 18,
        INDUSTRY_ERROR = 19,
        REQUEST_TIMEOUT = 20,
        MARKET_WORKING_HOURS = 21,
        TRADE_DISABLED = 22,
        NOT_IMPLEMENTED = 23,
        BAD_CONNECTION = 24,
        SERVER_IS_BUSY = 25,
        OPERATION_BLOCKED = 26,
        UNSUPPORTED_COMMAND = 27,
        NOT_ENOUGH_EQUITY = 28,
        NOT_ENOUGH_ASSET = 29,
        INCORRECT_ORDER_TYPE = 30,
        SYMBOL_ALREADY_SUBSCRIBED = 31,
        INVALID_CREDENTIALS = 32,
        REJECTED = 33,
        INCORRECT_STOPLIMIT_PRICE = 34,
        INVALID_REQUEST = 35,
        CLIENT_OS_NOT_SUPPORTED = 36,
        SERVICE_PROVIDER_PLATFORM_NOT_SUPPORTED = 37,
        HISTORY_OUT_OF_DATE = 38,
        UPDATE_REQUIRED = 39,
        NO_QUOTES = 40,
        INVALID_PIN = 41,
        SYMBOL_NOT_SUBSCRIBED = 42,
        ALREADY_SUBSCRIBED = 43,
        POSITION_LOCKED = 44,
        ORDER_NOT_FOUND = 45,
        INCORRECT_BOUNDARIES = 46,
        CLOSE_POSITION_NOT_ALLOWED = 47,
        INVALID_SYMBOL = 48,
        DUPLICATE_ORDER_ID = 49,
        INCORRECT_VOLUME_STEP = 50,
        INVALID_TIME_RANGE = 51,
        POSITION_NOT_OPEN = 52,
        /// <summary>
        /// A new code takes the next free number, 54. Changing an existing number changes what is
        /// sent wherever this enum is written as a number, and renaming a member changes what is
        /// sent wherever it is written by name.
        /// </summary>
        ACCOUNT_DISABLED = 53,
    }
}
