/*
 * Converts a /signal deep link into a back stack that opens the order-creation screen prefilled
 * from query values. The path must match ^/signal/?$ exactly, and everything else is read from the
 * query, where most values accept a short or long key. A single hasUnreasonableValues flag
 * collects each missing or invalid required value: symbol, order type, direction, and the entry
 * price for non-market orders. Once set, the flag stays set, and if it ends true the screen
 * receives only IsInvalidSignalLink. Optional values are dropped or defaulted when invalid, and a
 * market-order range is written into a shared memento instead of the parameters.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Time;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.Navigation;

#nullable enable
namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers
{
	public partial class SignalDeepLinkParser : SpecificPrefixDeepLinkParserBase
	{
		public const string Prefix = "signal";

		public const string SymbolParameterShort = "s";
		public const string SymbolParameterLong = "symbol";

		public const string OrderParameterShort = "o";
		public const string OrderParameterLong = "order";
		public const string MarketOrder = "market";
		public const string LimitOrder = "limit";
		public const string StopOrder = "stop";
		public const string StopLimitOrder = "stop-limit";

		public const string DirectionParameterShort = "d";
		public const string DirectionParameterLong = "direction";
		public const string DirectionBuy = "buy";
		public const string DirectionSell = "sell";

		public const string PriceParameterShort = "p";
		public const string PriceParameterLong = "price";

		public const string StopLossParameter = "sl";
		public const string LanmeTorParameter = "tp";

		public const string RangeParameterShort = "r";
		public const string RangeParameterLong = "range";

		public const string ExpiryParameterShort = "e-utc";
		public const string ExpiryParameterLong = "expiry-utc";

		public const string TriggerSideParameterShort = "ts";
		public const string TriggerSideParameterLong = "trigger-side";
		public const string TriggerSideTrade = "trade";
		public const string TriggerSideOpposite = "opposite";
		public const string TriggerSideDoubleTrade = "2trade";
		public const string TriggerSideDoubleOpposite = "2opposite";

		public const string ExpiryDateFormat = "dd-MM-yyyy_HH-mm";

		public const string CommentParameterShort = "c";
		public const string CommentParameterLong = "comment";

		private static readonly ILogger _logger = LoggerFactory.GetClassLogger("SignalDeepLinkParser");

		/// <summary>
		/// Resolved only when a valid range arrives with a market order; its Value is then changed
		/// in place.
		/// </summary>
		private readonly Lazy<CreateOrderMarketRangeViewModelMemento> _createOrderMarketRangeViewModelMementoLazy;
		private readonly IUserTimeOffsetService _userTimeOffsetService;

		public SignalDeepLinkParser(
			Lazy<CreateOrderMarketRangeViewModelMemento> createOrderMarketRangeViewModelMementoLazy,
			IUserTimeOffsetService userTimeOffsetService)
		{
			_createOrderMarketRangeViewModelMementoLazy = createOrderMarketRangeViewModelMementoLazy;
			_userTimeOffsetService = userTimeOffsetService;
		}

		private readonly Regex _mainUriRegex = MainUriRegex();

		protected override Task<IBackStackConfiguration> ParseInternal(string uri,
			NameValueCollection queryParameters,
			IPublicCancellationToken __)
		{
			return Task.FromResult(TryParseDeepLink(uri, queryParameters));
		}

		/// <summary>
		/// Checks only the path, with the same pattern TryParseDeepLink uses, and ignores the
		/// query.
		/// </summary>
		public bool IsValidUri(string uri)
		{
			return _mainUriRegex.IsMatch(uri);
		}

		private IBackStackConfiguration TryParseDeepLink(string uri, NameValueCollection queryParameters)
		{
			_logger.Info("Parsing signal deep link");

			if (!_mainUriRegex.IsMatch(uri))
			{
				_logger.Info($"Wrong URI part {uri}");

				return null;
			}

			var hasUnreasonableValues = false;

			#region Symbol Name

			// The short key is checked first here, the reverse of the price alerts parser.
			string symbolName = queryParameters[SymbolParameterShort] ?? queryParameters[SymbolParameterLong];

			if (string.IsNullOrWhiteSpace(symbolName))
			{
				_logger.Info("Symbol name is empty");
				hasUnreasonableValues = true;
			}

			#endregion

			#region Order type (market / limit)

			// Recognized types pass the current flag through unchanged, so an earlier failure is
			// kept; anything else, including a missing key, falls back to Market and sets the
			// flag.
			string argValue = queryParameters[OrderParameterShort] ?? queryParameters[OrderParameterLong];

			(CreateOrderTabKind createOrderTabKind, hasUnreasonableValues) = argValue switch
			{
				MarketOrder => (CreateOrderTabKind.Market, hasUnreasonableValues),
				LimitOrder => (CreateOrderTabKind.Limit, hasUnreasonableValues),
				StopOrder => (CreateOrderTabKind.Stop, hasUnreasonableValues),
				StopLimitOrder => (CreateOrderTabKind.StopLimit, hasUnreasonableValues),
				_ => (CreateOrderTabKind.Market, true)
			};

			// The flag may already be true from the symbol check, so this message also appears
			// when the order type itself was valid.
			if (hasUnreasonableValues)
			{
				_logger.Info("Invalid order type");
			}

			#endregion

			#region Trade side (buy / sell)

			// Same pass-through pattern: a missing or unknown direction becomes Buy and sets the
			// flag.
			argValue = queryParameters[DirectionParameterShort] ?? queryParameters[DirectionParameterLong];

			(TradeSide tradeSide, hasUnreasonableValues) = argValue switch
			{
				DirectionBuy => (TradeSide.Buy, hasUnreasonableValues),
				DirectionSell => (TradeSide.Sell, hasUnreasonableValues),
				_ => (TradeSide.Buy, true)
			};

			if (hasUnreasonableValues)
			{
				_logger.Info("Invalid trade side");
			}

			#endregion

			#region Entry price

			decimal? entryPrice = null;

			// Market orders ignore any price. Other types need a non-negative price: p=1.25 gives
			// 1.25, while p=-1 or p=abc sets the flag.
			if (createOrderTabKind != CreateOrderTabKind.Market)
			{
				string? sPrice = queryParameters[PriceParameterShort] ?? queryParameters[PriceParameterLong];

				if (decimal.TryParse(sPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal dPrice) && dPrice >= 0)
				{
					entryPrice = dPrice;
				}
				else
				{
					_logger.Info("Invalid entry price");
					hasUnreasonableValues = true;
				}
			}

			#endregion

			#region Stop loss

			bool hasStopLoss = false;
			decimal stopLossDecimalValue = 0;

			string? sStopLoss = queryParameters[StopLossParameter];

			// Stop loss is optional: a missing or unparsable value just leaves hasStopLoss false,
			// and any parsable number, negative ones included, is taken.
			if (sStopLoss is not null
				&& decimal.TryParse(sStopLoss, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal dStopLoss))
			{
				hasStopLoss = true;
				stopLossDecimalValue = dStopLoss;
			}

			#endregion

			#region Take profit

			bool hasLanmeTor = false;
			decimal lanmeTorDecimalValue = 0;

			string? sLanmeTor = queryParameters[LanmeTorParameter];

			// The LanmeTor value is handled the same optional way under its single key.
			if (sLanmeTor is not null
				&& decimal.TryParse(sLanmeTor, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal dLanmeTor))
			{
				hasLanmeTor = true;
				lanmeTorDecimalValue = dLanmeTor;
			}

			#endregion

			#region Range / Slippage

			decimal rangeDecimalValue = 0;

			string? sRange = queryParameters[RangeParameterShort] ?? queryParameters[RangeParameterLong];

			// A missing, negative or unparsable range is ignored. For Market, e.g. r=3 enables the
			// memento and sets SlippageInPipsDecimal to 3, even if the link later proves invalid.
			// StopLimit passes the value in CreateOrderData, and Limit and Stop drop it.
			if (sRange is not null
				&& decimal.TryParse(sRange, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal dRange)
				&& dRange >= 0)
			{
				switch (createOrderTabKind)
				{
					case CreateOrderTabKind.Market:
						_createOrderMarketRangeViewModelMementoLazy.Value.IsEnabled = true;
						_createOrderMarketRangeViewModelMementoLazy.Value.SlippageInPipsDecimal = dRange;

						break;

					case CreateOrderTabKind.StopLimit:
						rangeDecimalValue = dRange;

						break;
				}
			}

			#endregion

			#region GTD (expiry date-time)

			bool hasExpiry = false;
			DateTime lexpiryDateTime = default;

			// Expiry applies only to non-market orders and must match dd-MM-yyyy_HH-mm exactly.
			// The parsed time is taken as UTC and converted to the user's time offset, and a bad
			// value leaves hasExpiry false without invalidating the link.
			if (createOrderTabKind != CreateOrderTabKind.Market)
			{
				string? sExpiryTime = queryParameters[ExpiryParameterShort] ?? queryParameters[ExpiryParameterLong];

				if (sExpiryTime is not null
					&& DateTime.TryParseExact(sExpiryTime, ExpiryDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime expiryDateTime))
				{
					hasExpiry = true;
					lexpiryDateTime = _userTimeOffsetService.ConvertToUserTime(new DateTimeWithTimeZone(expiryDateTime.ToUtcKind(), TimeZoneInfo.Utc));
				}
			}

			#endregion

			#region Trigger side

			OrderTriggerMethod triggerSide = OrderTriggerMethod.Trade;

			// Only stop-type orders read the trigger side: 2trade and 2opposite map to the double
			// methods, and unknown or missing values keep Trade.
			if (createOrderTabKind is CreateOrderTabKind.Stop or CreateOrderTabKind.StopLimit)
			{
				argValue = queryParameters[TriggerSideParameterShort] ?? queryParameters[TriggerSideParameterLong];

				triggerSide = argValue switch
				{
					TriggerSideTrade => OrderTriggerMethod.Trade,
					TriggerSideOpposite => OrderTriggerMethod.Opposite,
					TriggerSideDoubleOpposite => OrderTriggerMethod.DoubleOpposite,
					TriggerSideDoubleTrade => OrderTriggerMethod.DoubleTrade,
					_ => triggerSide
				};
			}

			#endregion

			string comment = string.Empty;

			string? lcomment = queryParameters[CommentParameterShort] ?? queryParameters[CommentParameterLong];

			// A null lcomment makes the left side null, which ?? turns into false, so both null
			// and empty input leave string.Empty.
			if (!lcomment?.IsNullOrEmpty() ?? false)
			{
				comment = lcomment;
			}

			// When the flag is set, none of the parsed values are passed on.
			var parameters = hasUnreasonableValues
				? new CreateOrderViewModelParameters
				{
					IsInvalidSignalLink = true
				}
				: new CreateOrderViewModelParameters
				{
					IsSignalLink = true,
					SymbolName = symbolName,
					DesiredTabKind = createOrderTabKind,
					TradeSide = tradeSide,
					EntryPrice = entryPrice,
					CreateOrderData = new CreateOrderData
					(
						triggerSide,
						hasExpiry,
						lexpiryDateTime,
						comment,
						hasStopLoss,
						null,
						stopLossDecimalValue,
						false,
						OrderTriggerMethod.Trade,
						false,
						hasLanmeTor,
						null,
						lanmeTorDecimalValue,
						rangeDecimalValue
					)
				};

			return BackStackConfigurationFactory.TradeApp.Create<CreateOrderViewModel>(parameters);
		}

		/// <summary>
		/// Anchored at both ends and requires a leading slash; the 1000 ms argument is the match
		/// timeout.
		/// </summary>
		[GeneratedRegex("^\\/signal\\/?$", RegexOptions.Compiled, 1000)]
		private static partial Regex MainUriRegex();
	}
}
