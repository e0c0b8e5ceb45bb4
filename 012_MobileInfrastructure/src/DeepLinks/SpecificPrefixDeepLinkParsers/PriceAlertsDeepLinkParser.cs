/*
 * Turns price-alert deep links into navigation back stacks. A bare price-alerts path opens the
 * trade app on its price alerts tab, and a price-alerts/create path, optionally followed by a
 * symbol, opens the new-alert screen above that tab. ParseInternal tries the tab pattern first and
 * falls back to the create pattern. Each returns null when its pattern does not match, and null
 * from both makes the base class throw. Query values for price type, aim, price and comment are
 * read under long or short keys. How many of them were recognized decides whether the create
 * screen gets prefilled, bare or invalid-link parameters.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;

using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers
{
	public class PriceAlertsDeepLinkParser : SpecificPrefixDeepLinkParserBase
	{
		public const string Prefix = "price-alerts";
		public const string Create = "create";
		private const string SymbolGroupName = "symbol";

		public const string PriceTypeParameter = "price-type";
		public const string PriceTypeParameterShort = "pt";
		public const string PriceTypeBid = "bid";
		public const string PriceTypeAsk = "ask";

		public const string ConditionTypeParameter = "aim";
		public const string ConditionTypeParameterShort = "a";
		public const string ConditionTypeHigher = "higher";
		public const string ConditionTypeLower = "lower";

		public const string SpotPriceParameter = "price";
		public const string SpotPriceParameterShort = "p";

		public const string CommentParameter = "comment";
		public const string CommentParameterShort = "c";

		private static readonly ILogger _logger = LoggerFactory.GetClassLogger("PriceAlertsDeepLinkParser");

		/// <summary>
		/// Not anchored, so it matches anywhere in the uri; the symbol group takes everything after
		/// create/ and is empty when the uri ends at create.
		/// </summary>
		private readonly Regex _createSymbolPriceAlertTabDeepLinkRegex = new("price-alerts\\/create(\\/(?<symbol>.*))?");
		/// <summary>
		/// Matches only a uri ending in price-alerts with an optional slash, so create links never
		/// match it and fall through to the create parser.
		/// </summary>
		private readonly Regex _mainPriceAlertsTabDeepLinkRegex = new("price-alerts\\/?$");

		protected override Task<IBackStackConfiguration> ParseInternal(string uri,
			NameValueCollection queryParameters,
			IPublicCancellationToken __)
		{
			// The create parser runs only when the tab parser returned null.
			IBackStackConfiguration result = TryParseMainPriceAlertsTabDeepLink(uri)
											 ?? TryParseCreatePriceAlertDeepLink(uri, queryParameters);

			return Task.FromResult(result);
		}

		private IBackStackConfiguration TryParseMainPriceAlertsTabDeepLink(string uri)
		{
			if (!_mainPriceAlertsTabDeepLinkRegex.IsMatch(uri))
			{
				return null;
			}

			return ComposeMainPriceAlertsTabLink();
		}

		private IBackStackConfiguration TryParseCreatePriceAlertDeepLink(string uri,
			NameValueCollection queryParameters)
		{
			_logger.Info("Parsing price alerts deep link");

			Match match = _createSymbolPriceAlertTabDeepLinkRegex.Match(uri);

			if (!match.Success)
			{
				_logger.Info($"Wrong URI part {uri}");

				return null;
			}

			// Percent-encoded symbols are decoded here, e.g. EUR%2FUSD becomes EUR/USD; the value
			// is empty when no symbol segment was given.
			string symbolName = Uri.UnescapeDataString(match.Groups[SymbolGroupName].Value);

			// The first flag becomes true once any of price type, aim or price is recognized, and
			// the second once any of them is missing or unrecognized; together they pick one of
			// the three outcomes below.
			bool isParsingSuccessfulEnough = false;
			bool isParsingSuccessful = false;

			if (string.IsNullOrWhiteSpace(symbolName))
			{
				_logger.Info("Symbol name is empty");
			}

			#region PriceType  bid/ask

			SpotPriceType? priceType = null;

			// The long key wins when both are present; a missing value is null and lands in the
			// default branch.
			string argValue = queryParameters[PriceTypeParameter] ?? queryParameters[PriceTypeParameterShort];

			switch (argValue)
			{
				case PriceTypeBid:
					priceType = SpotPriceType.Bid;
					isParsingSuccessfulEnough = true;

					break;

				case PriceTypeAsk:
					priceType = SpotPriceType.Ask;
					isParsingSuccessfulEnough = true;

					break;

				default:
					isParsingSuccessful = true;
					_logger.Info("Invalid  price type");

					break;
			}

			#endregion

			#region Aim  higher/lower

			ConditionType? conditionType = null;

			argValue = queryParameters[ConditionTypeParameter] ?? queryParameters[ConditionTypeParameterShort];

			switch (argValue)
			{
				case ConditionTypeHigher:
					conditionType = ConditionType.Higher;
					isParsingSuccessfulEnough = true;

					break;

				case ConditionTypeLower:
					conditionType = ConditionType.Lower;
					isParsingSuccessfulEnough = true;

					break;

				default:
					isParsingSuccessful = true;
					_logger.Info("Invalid  aim");

					break;
			}

			#endregion

			#region price

			decimal? spotPrice = null;

			string? sSpotPrice = queryParameters[SpotPriceParameter] ?? queryParameters[SpotPriceParameterShort];

			// Invariant culture with NumberStyles.Any accepts forms like 1.2345 or 1,000.5; a
			// missing, unparsable or negative value sets the second flag.
			if (decimal.TryParse(sSpotPrice, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal dSpotPrice)
				&& dSpotPrice >= 0)
			{
				spotPrice = dSpotPrice;
				isParsingSuccessfulEnough = true;
			}
			else
			{
				_logger.Info("Invalid  price");
				isParsingSuccessful = true;
			}

			#endregion

			// The comment affects neither flag.
			string comment = queryParameters[CommentParameter] ?? queryParameters[CommentParameterShort];

			// Nothing was recognized, so the create screen opens prefilled at most with the
			// symbol.
			if (!isParsingSuccessfulEnough)
			{
				return ComposeCreatePriceAlertLinkWithoutParams(symbolName);
			}

			// Example: create/EURUSD?pt=bid&a=higher&p=1.1 fills every field. Dropping p, or
			// leaving the symbol empty, sends only IsInvalidLink instead.
			var parameters = symbolName.IsNullOrEmpty() || isParsingSuccessful
				? new CreateNewAlertViewModelParameters
				{
					IsInvalidLink = true
				}
				: new CreateNewAlertViewModelParameters
				{
					SymbolName = symbolName,
					ConditionType = conditionType,
					SpotPriceType = priceType,
					SpotPrice = spotPrice,
					Comment = comment
				};

			return ComposeCreatePriceAlertLink(parameters);
		}

		private static IBackStackConfiguration ComposeMainPriceAlertsTabLink()
		{
			return BackStackConfigurationFactory.TradeApp
				.Create(new TradeAppViewModelParameters
				{
					DesiredTabKind = TradeTabs.PriceAlerts
				});
		}

		private static IBackStackConfiguration ComposeCreatePriceAlertLink(CreateNewAlertViewModelParameters parameters)
		{
			// Two-item back stack: the trade app on its price alerts tab first, then the create
			// screen with the given parameters.
			var item1 = new BackStackConfigurationItem(typeof(TradeAppViewModel),
				new TradeAppViewModelParameters
				{
					DesiredTabKind = TradeTabs.PriceAlerts
				});

			var item2 = new BackStackConfigurationItem(typeof(CreateNewAlertViewModel), parameters);

			return new BackStackConfiguration([item1, item2]);
		}

		private static IBackStackConfiguration ComposeCreatePriceAlertLinkWithoutParams(string symbolName)
		{
			var parameters = new CreateNewAlertViewModelParameters();

			// The symbol is set only when HasChars holds for it, otherwise the parameters stay at
			// their defaults.
			if (symbolName.HasChars())
			{
				parameters.SymbolName = symbolName;
			}

			var item1 = new BackStackConfigurationItem(typeof(TradeAppViewModel),
				new TradeAppViewModelParameters
				{
					DesiredTabKind = TradeTabs.PriceAlerts
				});

			var item2 = new BackStackConfigurationItem(typeof(CreateNewAlertViewModel), parameters);

			return new BackStackConfiguration([item1, item2]);
		}
	}
}
