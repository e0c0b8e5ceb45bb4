/*
 * Rebuilds a risk/reward drawing's top, bottom and right prices from its middle-left price, its
 * pip distances and its profit settings. Price distances derived from a cash amount need an
 * exchange rate from the symbol's quote asset, so drawings that arrive while the exchanger cannot
 * exchange are queued. They are replayed when the exchanger reports a change. When the symbol
 * repository becomes ready, the symbol is reloaded by name and the exchanger is rebuilt for its
 * quote asset. Each restore path asserts it runs on the main thread.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Drawings.RiskReward
{
    [Export(InstanceKind.SingleInstance, typeof(IRiskRewardRestorePointsFromJsonService))]
    public sealed class RiskRewardRestorePointsFromJsonService : IRiskRewardRestorePointsFromJsonService, IDeferExchangerChangedListener, IDisposable
    {
        /// <summary>
        /// Drawings waiting for a usable exchange rate. The list is cleared only after all entries
        /// are restored, and a drawing queued twice is restored twice.
        /// </summary>
        readonly List<IMainThreadRiskRewardDrawing> _drawings = new();
        readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
        readonly IPrivateCancellationToken _cancellationToken;
        readonly IPipsCalculationService _pipsCalculationService;
        readonly IRiskRewardValueCalculationService _riskRewardValueCalculationService;
        readonly ISymbolRepository _symbolRepository;
        readonly IDepositDeferExchangerWrapperFactory _traderDeferExchangerFactory;
        readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
        IDeferExchanger _deferExchanger;
        ISymbol _symbol;

        public RiskRewardRestorePointsFromJsonService(ISymbol symbol,
                                                      IPipsCalculationService pipsCalculationService,
                                                      IRiskRewardValueCalculationService riskRewardValueCalculationService, 
                                                      IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
                                                      ITradingAccountInfoRepository tradingAccountInfoRepository,
                                                      IDepositDeferExchangerWrapperFactory traderDeferExchangerFactory,
                                                      IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                                      ISymbolRepository symbolRepository)
        {
            // The exchanger is created and polled before the other fields are assigned. At this
            // point _drawings is empty, so OnDeferExchangerChanged returns before reading any of
            // them.
            ThreadAssert.IsMain();
            _deferExchanger = traderDeferExchangerFactory.CreateExchangerForFromAsset(symbol.QuoteAsset);
            _deferExchanger.ChangedEvent.AddListener(this,true);
            OnDeferExchangerChanged(_deferExchanger);
            
            _symbol = symbol;
            _pipsCalculationService = pipsCalculationService;
            _riskRewardValueCalculationService = riskRewardValueCalculationService;
            _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _traderDeferExchangerFactory = traderDeferExchangerFactory;
            _cancellationToken = privateCancellationTokenFactory.Create();
            _symbolRepository = symbolRepository;
            // Every Ready event triggers a symbol reload. Dispose removes this handler.
            _symbolRepository.Ready += RefreshSymbolAndDeferExchange;
        }

        /// <summary>
        /// If the repository has no model for the name, the current symbol and exchanger stay as
        /// they are. Otherwise the old exchanger is detached and disposed before its replacement is
        /// subscribed and polled, so queued drawings are restored at the new quote asset's rate.
        /// </summary>
        private void RefreshSymbolAndDeferExchange()
        {
            _symbolRepository
                .GetSymbolModelByName(_symbol.Name, _cancellationToken.PublicToken)
                .OnCompleted(result =>
                {
                    if (result.SymbolModel == null)
                    {
                        return;
                    }
                    _symbol = result.SymbolModel;
                    _deferExchanger.ChangedEvent.RemoveListener(this);
                    _deferExchanger.Dispose();
                    _deferExchanger = _traderDeferExchangerFactory.CreateExchangerForFromAsset(_symbol.QuoteAsset);
                    _deferExchanger.ChangedEvent.AddListener(this, true);
                    OnDeferExchangerChanged(_deferExchanger);
                });
        }

        /// <summary>
        /// The gate checks the argument's CanExchange, but the rate is read from the current
        /// _deferExchanger field.
        /// </summary>
        public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
        {
            ThreadAssert.IsMain();

            if (!deferExchanger.CanExchange || _drawings.Count == 0)
            {
                return;
            }

            // With no rate available, 1 is used, which treats the quote asset as the deposit
            // currency.
            var conversionRate = _deferExchanger.ExchangeRate ?? 1m;

            foreach (var drawing in _drawings)
            {
                RestorePointsFromDistanceInternal(drawing, conversionRate);
            }
            _drawings.Clear();
        }

        public void RestorePointsFromDistance(IMainThreadRiskRewardDrawing drawing)
        {
            ThreadAssert.IsMain();

            // Without an exchange rate the drawing is deferred and its points are left untouched
            // until the exchanger changes.
            if (!_deferExchanger.CanExchange)
            {
                _drawings.Add(drawing);
                return;
            }

            RestorePointsFromDistanceInternal(drawing, _deferExchanger.ExchangeRate ?? 1m);
        }

        /// <summary>
        /// Steps: turn the profit setting into a cash amount, turn each side into a price distance
        /// by mode, then place the points around the middle-left price.
        /// </summary>
        void RestorePointsFromDistanceInternal(IMainThreadRiskRewardDrawing drawing, decimal exchangeRate)
        {
            ThreadAssert.IsMain();

            // getting project on price axe
            var balance = _tradingAccountInfoRepository.IsReady ? _tradingAccountInfoRepository.TradingAccountInfo.Balance : 0m;
            // The balance is 0 while account info is not ready. A Balance-typed profit then
            // estimates to 0 and yields a zero-height side in Risk or Reward mode.
            var equity = _accountCalculatedInfoProvider.Equity;
            // Percent types become cash and Cash falls back to ProfitValue. Example: Balance type
            // with balance 5000 and ProfitValue -2 gives -100, which becomes 100 after Math.Abs.
            decimal? estimatedValue = _riskRewardValueCalculationService.GetEstimatedValue( balance,equity,drawing.ProfitType,drawing.ProfitValue);
            var profitValue = Math.Abs(estimatedValue ?? drawing.ProfitValue);
            
            // A buy puts reward above the middle and risk below it. Any other side swaps them.
            var isBuy = (drawing.OrderDirection == TradeSide.Buy);
            var pipSize = _symbol.DigitsInfo.PipSize;
            
            decimal top, bottom;

            switch (drawing.CalculationMode)
            {
                // In Risk mode the risk side comes from the cash amount, size and rate, and the
                // reward side from RewardDistance in pips. Reward mode mirrors this.
                case RiskRewardCalculationMode.Risk:
                {
                    var riskSizeOnPriceAxe = ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(drawing.Size, profitValue, exchangeRate, -1, false);
                    var rewardSizeOnPriceAxe = Math.Abs(_pipsCalculationService.CalculatePriceFromPips(drawing.RewardDistance ?? 0, pipSize)); 

                    top = isBuy ? rewardSizeOnPriceAxe : riskSizeOnPriceAxe;
                    bottom = isBuy ? riskSizeOnPriceAxe : rewardSizeOnPriceAxe;
                    break;
                }
                case RiskRewardCalculationMode.Reward:
                {
                    var rewardSizeOnPriceAxe = ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(drawing.Size, profitValue, exchangeRate, -1, false);
                    var riskSizeOnPriceAxe = Math.Abs(_pipsCalculationService.CalculatePriceFromPips(drawing.RiskDistance ?? 0, pipSize));

                    top = isBuy ? rewardSizeOnPriceAxe :riskSizeOnPriceAxe;
                    bottom = isBuy ? riskSizeOnPriceAxe : rewardSizeOnPriceAxe;
                    break;
                }
                // In Size mode both sides come from the pip distances, so the profit amount
                // computed above does not affect the prices.
                case RiskRewardCalculationMode.Size:
                {
                    var riskSizeOnPriceAxe = Math.Abs(_pipsCalculationService.CalculatePriceFromPips(drawing.RiskDistance ?? 0, pipSize));
                    var rewardSizeOnPriceAxe = Math.Abs(_pipsCalculationService.CalculatePriceFromPips(drawing.RewardDistance ?? 0, pipSize));

                    top = isBuy ? rewardSizeOnPriceAxe : riskSizeOnPriceAxe;
                    bottom = isBuy ? riskSizeOnPriceAxe : rewardSizeOnPriceAxe;
                    break;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
         
            //filling points
            var middlePrice = drawing.MiddleLeftPoint.Price.ToNullableDecimal() ?? 0m;
            // Example: a buy at middle 1.1000 with reward 0.0020 and risk 0.0010 gives top 1.1020
            // and bottom 1.0990. Both points share the middle-left time, and a null middle price
            // is taken as 0.
            drawing.TopLeftPoint.Price = (middlePrice + top).ToDouble();
            drawing.TopLeftPoint.DateTime = drawing.MiddleLeftPoint.DateTime;

            drawing.BottomLeftPoint.Price = (middlePrice - bottom).ToDouble();
            drawing.BottomLeftPoint.DateTime = drawing.MiddleLeftPoint.DateTime;

            // The right point gets only the middle price, and its time is left as it was.
            drawing.MiddleRightPoint.Price = drawing.MiddleLeftPoint.Price;

            drawing.RaisePointsUpdatedFromMainThread();
        }

        /// <summary>
        /// Detaches from the exchanger and the repository so no event reaches this service after
        /// disposal.
        /// </summary>
        public void Dispose()
        {
            _deferExchanger.ChangedEvent.RemoveListener(this);
            _deferExchanger.Dispose();
            _symbolRepository.Ready -= RefreshSymbolAndDeferExchange;
        }
    }
}
