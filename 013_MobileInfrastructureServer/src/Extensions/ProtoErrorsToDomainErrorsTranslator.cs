/*
 * Maps an error code string from the server to the domain ErrorCode. TranslateToDomain tries three
 * protobuf enums in a fixed order: trade errors, then general errors, then CH errors. Each step
 * parses the name without regard to case and then looks the value up in that enum's table. The
 * first table that holds the parsed value wins. A string that matches none of them is compared
 * with a localized connection error text, and anything else, including null and empty input,
 * becomes NoErrors.
 */
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trading;
using Mobile.LocalizedStrings;

namespace Mobile.Infrastructure.Server.Extensions;

public static class ProtoErrorsToDomainErrorsTranslator
{
    /// <summary>
    /// Trade and session errors. Many distinct server codes collapse into Invalid, and
    /// ALREADY_LOGGED_IN, SYMBOL_ALREADY_SUBSCRIBED, SYMBOL_NOT_SUBSCRIBED and ALREADY_SUBSCRIBED
    /// map to NoErrors, so callers see them as success. This table is consulted first, which
    /// decides any name defined in more than one enum.
    /// </summary>
    private static readonly Dictionary<ProtoCSErrorCode, ErrorCode> _csErrorMappings = new()
    {
        { ProtoCSErrorCode.INCORRECT_STOPOUT_LEVEL, ErrorCode.AmendRejected },
        { ProtoCSErrorCode.NOT_ENOUGH_MONEY, ErrorCode.NotEnoughMoney },
        { ProtoCSErrorCode.INCORRECT_TP, ErrorCode.BadLanmeTor },
        { ProtoCSErrorCode.INCORRECT_QUANTITY, ErrorCode.BadQuantity },
        { ProtoCSErrorCode.INCORRECT_SL, ErrorCode.BadStopLoss },
        { ProtoCSErrorCode.PRICE_UPDATED, ErrorCode.PriceUpdated },
        { ProtoCSErrorCode.INCORRECT_PRICE, ErrorCode.BadPrice },
        { ProtoCSErrorCode.INCORRECT_EXPIRATION, ErrorCode.BadExpirationDate },
        { ProtoCSErrorCode.POSITION_NOT_FOUND, ErrorCode.Invalid },
        { ProtoCSErrorCode.UNKNOWN_SYMBOL, ErrorCode.Invalid },
        { ProtoCSErrorCode.INTERNAL_SERVER_ERROR, ErrorCode.Invalid },
        { ProtoCSErrorCode.ALREADY_LOGGED_IN, ErrorCode.NoErrors },
        { ProtoCSErrorCode.INVALID_ACCOUNT, ErrorCode.InvalidCredentials },
        { ProtoCSErrorCode.UNAUTHORIZED, ErrorCode.InvalidCredentials },
        { ProtoCSErrorCode.TRADING_BAN, ErrorCode.AccountBanned },
        { ProtoCSErrorCode.INCORRECT_ORDER_TRIGGER_FOR_CURRENT_MARKET_PRICE, ErrorCode.Invalid },
        { ProtoCSErrorCode.INDUSTRY_ERROR, ErrorCode.Invalid },
        { ProtoCSErrorCode.REQUEST_TIMEOUT, ErrorCode.Invalid },
        { ProtoCSErrorCode.MARKET_WORKING_HOURS, ErrorCode.MarketClosed },
        { ProtoCSErrorCode.TRADE_DISABLED, ErrorCode.Invalid },
        { ProtoCSErrorCode.NOT_IMPLEMENTED, ErrorCode.Invalid },
        { ProtoCSErrorCode.BAD_CONNECTION, ErrorCode.Invalid },
        { ProtoCSErrorCode.SERVER_IS_BUSY, ErrorCode.TooManyRequests },
        { ProtoCSErrorCode.OPERATION_BLOCKED, ErrorCode.TradingBlocked },
        { ProtoCSErrorCode.UNSUPPORTED_COMMAND, ErrorCode.Invalid },
        { ProtoCSErrorCode.NOT_ENOUGH_EQUITY, ErrorCode.Invalid },
        { ProtoCSErrorCode.NOT_ENOUGH_ASSET, ErrorCode.Invalid },
        { ProtoCSErrorCode.INCORRECT_ORDER_TYPE, ErrorCode.Invalid },
        { ProtoCSErrorCode.SYMBOL_ALREADY_SUBSCRIBED, ErrorCode.NoErrors },
        { ProtoCSErrorCode.INVALID_CREDENTIALS, ErrorCode.InvalidCredentials },
        // REJECTED полностью соотносится c Invalid в MobileTrader, у них одинаковая функциональность, где REJECTED определяет причину ошибки.
        // Используется в случаях, когда не определенно, технична ошибка или ошибка именно со значениями.
        { ProtoCSErrorCode.REJECTED, ErrorCode.Invalid },
        { ProtoCSErrorCode.INCORRECT_STOPLIMIT_PRICE, ErrorCode.Invalid },
        { ProtoCSErrorCode.INVALID_REQUEST, ErrorCode.Invalid },
        { ProtoCSErrorCode.CLIENT_OS_NOT_SUPPORTED, ErrorCode.Invalid },
        { ProtoCSErrorCode.SERVICE_PROVIDER_PLATFORM_NOT_SUPPORTED, ErrorCode.Invalid },
        { ProtoCSErrorCode.HISTORY_OUT_OF_DATE, ErrorCode.Invalid },
        { ProtoCSErrorCode.UPDATE_REQUIRED, ErrorCode.UpdateAppRequired },
        { ProtoCSErrorCode.NO_QUOTES, ErrorCode.NoQuotes },
        { ProtoCSErrorCode.INVALID_PIN, ErrorCode.InvalidCredentials },
        { ProtoCSErrorCode.SYMBOL_NOT_SUBSCRIBED, ErrorCode.NoErrors },
        { ProtoCSErrorCode.ALREADY_SUBSCRIBED, ErrorCode.NoErrors },
        { ProtoCSErrorCode.POSITION_LOCKED, ErrorCode.Invalid },
        { ProtoCSErrorCode.ORDER_NOT_FOUND, ErrorCode.Invalid },
        { ProtoCSErrorCode.INCORRECT_BOUNDARIES, ErrorCode.Invalid },
        { ProtoCSErrorCode.CLOSE_POSITION_NOT_ALLOWED, ErrorCode.Invalid },
        { ProtoCSErrorCode.INVALID_SYMBOL, ErrorCode.Invalid },
        { ProtoCSErrorCode.DUPLICATE_ORDER_ID, ErrorCode.Invalid },
        { ProtoCSErrorCode.INCORRECT_VOLUME_STEP, ErrorCode.Invalid },
        { ProtoCSErrorCode.INVALID_TIME_RANGE, ErrorCode.Invalid },
        { ProtoCSErrorCode.POSITION_NOT_OPEN, ErrorCode.Invalid },
        { ProtoCSErrorCode.ACCOUNT_DISABLED, ErrorCode.Invalid },
    };

    /// <summary>
    /// General protocol errors, consulted only when the trade table gave no result.
    /// INTERNAL_SERVER_ERROR exists in both enums, so the string "INTERNAL_SERVER_ERROR" resolves
    /// in the trade table to Invalid and never reaches the ServerIsDisconnected entry here. Only
    /// names that the trade enum or table does not resolve land here.
    /// </summary>
    private static readonly Dictionary<ProtoErrorCode, ErrorCode> _generalErrorMappings = new()
    {
        { ProtoErrorCode.NO_ERRORS, ErrorCode.NoErrors },
        { ProtoErrorCode.INCORRECT_CREDENTIALS, ErrorCode.InvalidCredentials },
        { ProtoErrorCode.NO_SUCH_ACCOUNT, ErrorCode.Invalid },
        { ProtoErrorCode.CLIENT_TIMEOUT, ErrorCode.Timeout },
        { ProtoErrorCode.NOT_ENOUGH_PERMISSIONS, ErrorCode.Invalid },
        { ProtoErrorCode.SERVER_BUSY, ErrorCode.TooManyRequests },
        { ProtoErrorCode.SERVER_READ_ONLY, ErrorCode.Invalid },
        { ProtoErrorCode.NO_SUCH_SYMBOL, ErrorCode.Invalid },
        { ProtoErrorCode.INVALID_CLIENT_APP_LICENSE, ErrorCode.Invalid },
        { ProtoErrorCode.INTERNAL_SERVER_ERROR, ErrorCode.ServerIsDisconnected },
    };

    /// <summary>
    /// CH-specific errors, each mapped to its own dedicated domain value; checked last among the
    /// three enums.
    /// </summary>
    private static readonly Dictionary<ProtoCHErrorCode, ErrorCode> _chErrorMappings = new()
    {
        { ProtoCHErrorCode.CH_SYMBOL_HAS_BEEN_DISABLED, ErrorCode.CHSymbolHasBeenDisabled },
        { ProtoCHErrorCode.CH_MAX_LEVEL_SUBSCRIBED_MARKET_DEPTH_REACHED, ErrorCode.CHMaxLevelSubscribedMarketDepthReached },
        { ProtoCHErrorCode.CH_SYMBOLS_WERE_DISABLED, ErrorCode.CHSymbolsWereDisabled },
    };

    /// <summary>
    /// Extension on the raw code string; unrecognised input does not throw and ends as NoErrors.
    /// </summary>
    public static ErrorCode TranslateToDomain(this string errorCode)
    {
        // Null or empty means the server sent no error.
        if (string.IsNullOrEmpty(errorCode))
            return ErrorCode.NoErrors;

        // TryParse with ignoreCase accepts "not_enough_money" as NOT_ENOUGH_MONEY. It also accepts
        // numeric strings, which then face the same table lookup. A name that parses but has no
        // table entry falls through to the next enum instead of returning.
        if (Enum.TryParse(errorCode, true, out ProtoCSErrorCode csErrorCode) &&
            _csErrorMappings.TryGetValue(csErrorCode, out var domainCsErrorCode))
            return domainCsErrorCode;

        if (Enum.TryParse(errorCode, true, out ProtoErrorCode protoErrorCode) &&
            _generalErrorMappings.TryGetValue(protoErrorCode, out var domainProtoErrorCode))
            return domainProtoErrorCode;

        if (Enum.TryParse(errorCode, true, out ProtoCHErrorCode protoErrorCodeCH) &&
            _chErrorMappings.TryGetValue(protoErrorCodeCH, out var domainChErrorCode))
            return domainChErrorCode;

        // String equality here is ordinal and case-sensitive, so only the exact current text of
        // the localized resource matches.
        if (errorCode == MobileStrings.ConnectionErrorWithSuggestion)
            return ErrorCode.ConnectionClosedWithSuggestion;

        // Unrecognised codes are reported as NoErrors, not as a failure.
        return ErrorCode.NoErrors;
    }
}
