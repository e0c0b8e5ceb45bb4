/*
 * Reads typed, display-ready values from one push's string dictionary under fixed keys. Most
 * properties index the data directly and fail when the key is missing. Those guarded by HasValue
 * return null or empty instead, and the Is...Received properties let callers check before reading.
 * Logins, ids, booleans and order types are parsed on each access, and UTC time strings are
 * reformatted into the user's time through the time offset service. Nothing is cached, so every
 * read goes back to the data.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Trade;
using Mobile.Domain.User;
using Mobile.LocalizedStrings;
using System;
using System.Globalization;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications;

[Export(InstanceKind.Transient, typeof(IPushParser))]
public class PushParser : IPushParser
{
    public const string IsLiveAccountKey = @"live";
    public const string IsLiveValue = @"Live";

    public const string TraderLoginKey = @"traderLogin";
    public const string ImageUrlKey = @"imageURL";

    public const string TradeSideKey = @"tradeSide";
    private const string BuyTradeSideValue = @"BUY";

    public const string SymbolNameKey = @"symbolName";

    public const string ExecutedVolumeKey = @"executedVolume";

    public const string ClosePriceKey = @"closePrice";
    public const string SymbolMeasurementUnitsKey = @"symbolMeasurementUnits";

    public const string EntryPriceKey = @"entryPrice";
    public const string LimitPriceKey = @"limitPrice";
    public const string StopPriceKey = @"stopPrice";
    public const string OrderTypeKey = @"orderType";

    public const string CallNameKey = @"callName";

    public const string MarginLevelThresholdKey = @"marginLevelThreshold";

    public const string ReachedTimeKey = @"reachedTime";

    public const string AlertMessageKey = @"alertMessage";

    public const string QuoteTypeKey = @"quoteType";
    private const string AskQuoteTypeValue = @"ASK";

    public const string PriceKey = @"price";

    public const string AlertTimeKey = @"utcAlertTime";

    public const string DepositWithdrawalTypeKey = @"depositWithdrawType";
    private const string DepositTypeValue = @"DEPOSIT";
    private const string DepositCreditTypeValue = @"BALANCE_DEPOSIT_NONWITHDRAWABLE_BONUS";

    public const string DepositAssetNameKey = @"depositCurrency";

    public const string AmountKey = @"amount";
    public const string NonWithdrawableBonusAmountKey = @"nonWithdrwawableBonusAmount";

    public const string MixpanelMessageKey = @"mp_message";
    public const string MixpanelTitleKey = @"title";
    public const string MixpanelDeepLinkKey = @"deeplink";

    public const string PositionIdKey = @"positionId";
    public const string DealIdKey = @"dealId";

    public const string MessageTitleKey = @"messageTitle";
    public const string MessageBodyKey = @"messageBody";

    public const string DeepLinkActionKey = @"deepLinkAction";
    public const string ShortBrokerTitleKey = @"shortBrokerTitle";

    public const string InvitedNicknameKey = @"invitedNickname";
    private const string AccountOwnerNicknameKey = @"accountOwnerNickname";
    private const string AccountManagerNicknameKey = @"accountManagerNickname";

    private const string PlantIdKey = @"plantId";
    public const string AccountCurrencyKey = @"accountCurrency";

    public const string CurrencyKey = @"currency";
    public const string EquityKey = @"equity";
    public const string FreeMarginKey = @"freeMargin";
    public const string MarginLevelPercentKey = @"marginLevelPercent";

    private readonly IPushData _pushData;
    private readonly IUserTimeOffsetService _timeService;

    public PushParser(IPushData pushData, IUserTimeOffsetService timeService)
    {
        _pushData = pushData;
        _timeService = timeService;
    }

    /// <summary>
    /// Normalises the raw order type for Enum.TryParse by dropping underscores and lowercasing. For
    /// example, "STOP_LIMIT" becomes "stoplimit", which matches a member named StopLimit because
    /// parsing ignores case.
    /// </summary>
    private string? OrderTypeString => HasValue(OrderTypeKey) ? Get(OrderTypeKey).Replace(@"_", string.Empty).ToLower() : null;

    public string? ShortBrokerTitle => HasValue(ShortBrokerTitleKey) ? Get(ShortBrokerTitleKey) : null;

    /// <summary>
    /// Missing or empty login text gives null. Non-numeric or out-of-range text makes int.Parse
    /// throw.
    /// </summary>
    public int? AccountLogin => HasValue(TraderLoginKey) ? int.Parse(Get(TraderLoginKey)) : null;

    public string? ImageUrl => HasValue(ImageUrlKey) ? Get(ImageUrlKey) : null;

    /// <summary>
    /// The exact text "Live" gives true. Any other value must parse as a boolean: "true" or "True"
    /// give true, "false" gives false, and other text throws. A missing key throws in Get before
    /// either test.
    /// </summary>
    public bool IsLive => Get(IsLiveAccountKey) == IsLiveValue || GetBoolean(IsLiveAccountKey);
    public string AccountType => IsLive ? MobileStrings.Live : MobileStrings.Demo;
    public string? AccountCurrency => Get(AccountCurrencyKey);

    /// <summary>
    /// Anything other than exactly "BUY", including "buy" or a value that is present but empty,
    /// maps to the sell string.
    /// </summary>
    public string TradeSide => Get(TradeSideKey) == BuyTradeSideValue ? MobileStrings.Buy : MobileStrings.Sell;

    public string? MessageTitle => Get(MessageTitleKey);

    public string? MessageBody => Get(MessageBodyKey);

    public string? DeepLinkAction => HasValue(DeepLinkActionKey) ? Get(DeepLinkActionKey) : null;

    public string SymbolName => Get(SymbolNameKey);

    public string ExecutedVolume => Get(ExecutedVolumeKey);

    public string ClosePrice => Get(ClosePriceKey);

    /// <summary>
    /// Returns an empty string, not null, when the key is missing or empty.
    /// </summary>
    public string SymbolMeasurementUnits => HasValue(SymbolMeasurementUnitsKey) ? Get(SymbolMeasurementUnitsKey) : string.Empty;
    public string EntryPrice => Get(EntryPriceKey);
    public string LimitPrice => Get(LimitPriceKey);
    public string StopPrice => Get(StopPriceKey);

    public string CallName => Get(CallNameKey);

    public string? AccountOwnerNickname => Get(AccountOwnerNicknameKey);
    public string? AccountManagerNickname => Get(AccountManagerNicknameKey);
    public string? PlantId => HasValue(PlantIdKey) ? Get(PlantIdKey) : null;

    public string Currency => Get(CurrencyKey);
    public string Equity => Get(EquityKey);
    public string FreeMargin => Get(FreeMarginKey);
    public bool IsMarginLevelPercentReceived => HasValue(MarginLevelPercentKey);
    public string MarginLevelPercent => Get(MarginLevelPercentKey);
    public string MarginLevelThreshold => Get(MarginLevelThresholdKey);

    /// <summary>
    /// Throws when the key is missing or the text does not match the exact format
    /// CalculateLocalTime expects.
    /// </summary>
    public string ReachedTime => CalculateLocalTime(Get(ReachedTimeKey));

    public bool IsAlertMessageReceived => HasValue(AlertMessageKey);
    public string? AlertMessage => Get(AlertMessageKey);

    public string QuoteType => Get(QuoteTypeKey) == AskQuoteTypeValue ? MobileStrings.Ask : MobileStrings.Bid;

    public string Price => Get(PriceKey);

    public string AlertTime => CalculateLocalTime(Get(AlertTimeKey));

    public string DepositWithdrawalType => IsDepositType ? MobileStrings.DepositAsNoun : MobileStrings.WithdrawalAsNoun;

    public string DepositAssetName => Get(DepositAssetNameKey);

    public string Amount => Get(AmountKey);

    public string? NonWithdrawableBonusAmount => Get(NonWithdrawableBonusAmountKey);

    /// <summary>
    /// Both a plain deposit and the non-withdrawable bonus deposit count as deposits. Every other
    /// value maps to the withdrawal text in DepositWithdrawalType.
    /// </summary>
    public bool IsDepositType => Get(DepositWithdrawalTypeKey) == DepositTypeValue ||
                                 Get(DepositWithdrawalTypeKey) == DepositCreditTypeValue;

    public string MixpanelMessage => Get(MixpanelMessageKey);

    public bool IsMixpanelTitleReceived => HasValue(MixpanelTitleKey);

    /// <summary>
    /// A missing order type makes OrderTypeString null, and TryParse then returns false, so it
    /// reads as not received.
    /// </summary>
    public bool IsOrderTypeReceived => Enum.TryParse<OrderType>(OrderTypeString, true, out _);

    /// <summary>
    /// Callers should check IsOrderTypeReceived first. A missing or unparsable order type throws
    /// InvalidOperationException here.
    /// </summary>
    public OrderType OrderType =>
        Enum.TryParse<OrderType>(OrderTypeString, true, out var orderType)
            ? orderType
            : throw new InvalidOperationException();

    public string? MixpanelTitle => Get(MixpanelTitleKey);

    public bool IsMixpanelRelativeLinkReceived => HasValue(MixpanelDeepLinkKey);

    public string MixpanelRelativeLink => Get(MixpanelDeepLinkKey);

    /// <summary>
    /// long.Parse throws when the id is missing, empty or not numeric. DealId behaves the same way.
    /// </summary>
    public long PositionId => GetLong(PositionIdKey);

    public long DealId => GetLong(DealIdKey);

    public string? InvitedNickname => HasValue(InvitedNicknameKey) ? Get(InvitedNicknameKey) : null;

    /// <summary>
    /// True only when the key exists and its value is neither null nor empty. A whitespace-only
    /// value still counts as present.
    /// </summary>
    private bool HasValue(string key)
    {
        return _pushData.Data.ContainsKey(key) && !string.IsNullOrEmpty(_pushData.Data[key]);
    }

    private string CalculateLocalTime(string utcTime)
    {
        // Input must match day/month/year hours:minutes:seconds exactly with two-digit fields, or
        // ParseExact throws FormatException. The output is shifted to the user's time, uses dots
        // and drops the seconds.
        var dt = DateTime.ParseExact(utcTime, @"dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        return _timeService.UtcToUserTime(dt).ToString(@"dd.MM.yyyy HH:mm");
    }

    private string Get(string key) => _pushData.Data[key];

    private bool GetBoolean(string key) => bool.Parse(Get(key));

    private long GetLong(string key) => long.Parse(Get(key));
}
