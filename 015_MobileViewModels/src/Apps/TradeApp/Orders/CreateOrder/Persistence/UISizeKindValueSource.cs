/*
 * Works out which size kind the order UI should show, and recalculates when the lots-or-units
 * setting or the trading account info changes. Fake spread betting wins over everything and gives
 * Stake. A spread betting account gives Volume. Any other account follows the lots-or-units
 * source. The instance creates and owns that source, and Dispose unsubscribes from both inputs
 * before disposing it.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    /// <summary>
    /// MultiInstance, because each symbol context needs its own instance with its own lots-or-units
    /// source.
    /// </summary>
    [Export(InstanceKind.MultiInstance, typeof(IUISizeKindValueSource))]
    public class UISizeKindValueSource : ValueSourcePerDependency<UISizeKind>, IUISizeKindValueSource
    {
        private readonly ILotsOrUnitsValueSource _lotsOrUnitsValueSource;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public UISizeKindValueSource(ISymbolContext symbolContext,
            Func<ISymbolContext, ILotsOrUnitsValueSource> lotsOrUnitsValueSourceFactory,
            ITradingAccountInfoRepository tradingAccountInfoRepository)
        {
            _lotsOrUnitsValueSource = lotsOrUnitsValueSourceFactory(symbolContext);
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            // Either subscription marks the value as stale, so the next read runs CalculateValue
            // again.
            _lotsOrUnitsValueSource.Invalidated += Invalidate;
            _tradingAccountInfoRepository.TradingAccountInfo.Updated += Invalidate;
        }

        protected override UISizeKind CalculateValue()
        {
            // Checked first, so an account that is both fake spread betting and a spread betting
            // account gets Stake.
            if (_tradingAccountInfoRepository.TradingAccountInfo.IsFakeSpreadBetting)
            {
                return UISizeKind.Stake;
            }

            if (_tradingAccountInfoRepository.TradingAccountInfo.TraderAccountType == AccountType.SpreadBettingAccount)
            {
                return UISizeKind.Volume;
            }

            // Only the Units trading mode gives Units; any other mode falls back to Lots.
            return _lotsOrUnitsValueSource.Value == AssetClassTradingMode.Units ? UISizeKind.Units : UISizeKind.Lots;
        }

        /// <summary>
        /// Handlers are removed before the owned source is disposed, and only then does the base
        /// class clean up.
        /// </summary>
        public override void Dispose()
        {
            _lotsOrUnitsValueSource.Invalidated -= Invalidate;
            _tradingAccountInfoRepository.TradingAccountInfo.Updated -= Invalidate;
            _lotsOrUnitsValueSource.Dispose();
            base.Dispose();
        }
    }
}
