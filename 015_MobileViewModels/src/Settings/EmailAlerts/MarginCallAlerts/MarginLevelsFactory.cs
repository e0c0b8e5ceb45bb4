/*
 * Builds the margin levels offered for margin call alerts and labels the special ones. Defaults
 * come from the provider plus the account's stop-out level, and DefaultLevelsChanged is raised on
 * every trading account info update so callers can rebuild the list. Dispose detaches from that
 * Updated event.
 */
using System.Linq;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Trade;
using Mobile.LocalizedStrings;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Settings.EmailAlerts.MarginCallAlerts
{
	[Export(typeof(IMarginLevelsFactory))]
	public class MarginLevelsFactory : IMarginLevelsFactory
	{
		private readonly IDefaultMarginLevelsProvider _defaultMarginLevelsProvider;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

		public event System.Action DefaultLevelsChanged;

		public MarginLevelsFactory(ITradingAccountInfoRepository tradingAccountInfoRepository, IDefaultMarginLevelsProvider defaultMarginLevelsProvider)
		{
			_defaultMarginLevelsProvider = defaultMarginLevelsProvider;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_tradingAccountInfoRepository.TradingAccountInfo.Updated += OnTradingAccountInfoUpdated;
		}

		public MarginLevel Create(decimal level)
		{
			string description = null;
			// Stop-out is checked first, so a level matching both gets the stop-out label; any
			// other level has a null description.
			if (level == _tradingAccountInfoRepository.TradingAccountInfo.MarginStopoutLevel)
			{
				description = MobileStrings.EmailAlert_SmartStopOut;
			}
			else if (level == _defaultMarginLevelsProvider.RestrictedMarginLevel)
			{
				description = MobileStrings.MarginCallAlerts_TradingRestricted;
			}

			return new MarginLevel(level, description);
		}

		public MarginLevel[] CreateDefault()
		{
			return GetAllMarginLevels().Select(Create).ToArray();
		}

		private void OnTradingAccountInfoUpdated()
		{
			DefaultLevelsChanged.Raise();
		}

		private System.Collections.Generic.IEnumerable<decimal> GetAllMarginLevels()
		{
			// A null or zero stop-out level counts as absent, and the defaults are returned in the
			// provider's order without sorting.
			var stopOutLevel = _tradingAccountInfoRepository.TradingAccountInfo.MarginStopoutLevel ?? decimal.Zero;
			if (stopOutLevel == decimal.Zero)
			{
				return _defaultMarginLevelsProvider.DefaultMarginLevels;
			}
			
			// E.g. defaults 100, 50, 20 with stop-out 50 give 100, 50, 20 with the duplicate
			// dropped; with stop-out 30 they give 100, 50, 30, 20.
			return _defaultMarginLevelsProvider.DefaultMarginLevels
				.Concat(new[] { stopOutLevel })
				.OrderByDescending(level => level)
				.Distinct();
		}

		public void Dispose()
		{
			_tradingAccountInfoRepository.TradingAccountInfo.Updated -= OnTradingAccountInfoUpdated;
		}
	}
}
