/*
 * Predicts whether the account would still have positive free margin after an order of a given
 * size on a symbol. Expected equity is current equity reduced by the order's spread cost,
 * converted to the deposit asset through the supplied exchanger. Expected total margin replaces
 * the symbol's current net margin with the net margin after a sell or after a buy of that size,
 * and takes the smaller total. Missing quotes or a failed exchange fall back to current equity. A
 * failed expected-margin lookup makes the check pass. Readiness is delegated to the expected
 * margin repository.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Symbols;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols.Exchangers.Defer;
using System.Threading.Tasks;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using System;

namespace Mobile.ViewModels.Controls.SizeControl
{
    [Export(typeof(IMarginEnoughService))]
    public sealed class MarginEnoughService : ReadyStatusWrapper, IMarginEnoughService
    {
        private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
        private readonly IExpectedMarginRepository _expectedMarginRepository;
        private readonly IMarginCalculationService _marginCalculationService;
        private readonly IMarginCalculationStrategyProvider _marginCalculationStrategyProvider;
        private readonly IMarginService _marginService;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public MarginEnoughService(IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
                                   IExpectedMarginRepository expectedMarginRepository,
                                   IMarginService marginService,
                                   IMarginCalculationService marginCalculationService,
                                   IMarginCalculationStrategyProvider marginCalculationStrategyProvider,
                                   ITradingAccountInfoRepository tradingAccountInfoRepository) :
            base(expectedMarginRepository)
        {
            _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
            _expectedMarginRepository = expectedMarginRepository;
            _marginService = marginService;
            _marginCalculationService = marginCalculationService;
            _marginCalculationStrategyProvider = marginCalculationStrategyProvider;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
        }

        public async Task<bool> IsEnoughAsync(ISymbol symbolModel, Size size, IDeferExchanger deferExchanger, IPublicCancellationToken publicCancellationToken)
        {
            // With no free margin now, the check fails at once and no async lookups are made.
            if (_accountCalculatedInfoProvider.FreeMargin <= 0)
            {
                return false;
            }

            var expectedEquity = await GetExpectedEquityAsync(symbolModel, size, deferExchanger, publicCancellationToken);
            var expectedTotalMargin = await GetExpectedTotalMarginAsync(symbolModel, size);

            // When the expected margin cannot be obtained, the check returns true rather than
            // blocking the order.
            if (!expectedTotalMargin.HasValue)
            {
                return true;
            }

            var freeMargin = _marginCalculationService.CalculateFreeMargin(expectedEquity, expectedTotalMargin.Value);

            // Free margin must be strictly positive; exactly zero counts as not enough.
            return freeMargin > 0;
        }

        private async Task<decimal> GetExpectedEquityAsync(ISymbol symbolModel, Size size, IDeferExchanger deferExchanger, IPublicCancellationToken publicCancellationToken)
        {
            var bid = symbolModel.Bid;
            var ask = symbolModel.Ask;

            // A spread needs both quotes; without them equity is used unchanged.
            if (!ask.HasValue || !bid.HasValue)
            {
                return _accountCalculatedInfoProvider.Equity;
            }

            // The spread is taken as an absolute value, so a bid above the ask still gives a
            // non-negative cost. For example, ask 1.1002 and bid 1.1000 give 0.0002.
            var spread = Math.Abs(ask.Value.Value - bid.Value.Value);
            var deltaEquity = CalculateDeltaEquityInQuoteAsset(symbolModel, spread, size);
            var expectedDeltaEquity = await ExchangeToDepositAssetAsync(deltaEquity, deferExchanger, publicCancellationToken);

            if (!expectedDeltaEquity.HasValue)
            {
                return _accountCalculatedInfoProvider.Equity;
            }

            return _accountCalculatedInfoProvider.Equity - expectedDeltaEquity.Value;
        }

        /// <summary>
        /// A null exchange result is logged and passed through, and GetExpectedEquityAsync then
        /// falls back to the current equity.
        /// </summary>
        private static async Task<decimal?> ExchangeToDepositAssetAsync(decimal amount, IDeferExchanger deferExchanger, IPublicCancellationToken publicCancellationToken)
        {
            var expectedExchangedValue = await deferExchanger.ExchangeAsync(amount, publicCancellationToken);

            if (expectedExchangedValue == null)
            {
                _logger.Warn("Failed to exchange to deposit");
            }

            return expectedExchangedValue;
        }

        private static decimal CalculateDeltaEquityInQuoteAsset(ISymbol symbolModel, decimal spread, Size size)
        {
            // For stake sizes the cost is the stake per pip times the spread in pips, so stake 10,
            // spread 0.0002 and pip 0.0001 give 10 × 2 = 20. For other sizes it is spread times
            // volume, so 0.0002 × 100000 = 20. The result is in the quote asset.
            return size.Kind == DomainSizeKind.Stake ?
                size.Stake * (spread / symbolModel.DigitsInfo.PipSize) :
                spread * size.Volume;
        }

        private async Task<decimal?> GetExpectedTotalMarginAsync(ISymbol symbolModel, Size size)
        {
            var expectedMarginResult = await GetExpectedMarginsAsync(symbolModel, size);

            if (!expectedMarginResult.HasValue)
            {
                return null;
            }

            var currentSellMargin = _marginService.GetMargin(symbolModel.Name, TradeSide.Sell);
            var currentBuyMargin = _marginService.GetMargin(symbolModel.Name, TradeSide.Buy);

            // The strategy combines sell and buy margin into the net margin charged for the
            // symbol. Each potential figure adds the expected margin to one side only.
            var netCurrentMargin = _marginCalculationStrategyProvider.Strategy.Calculate(currentSellMargin, currentBuyMargin);
            var netPotentialSellMargin = _marginCalculationStrategyProvider.Strategy.Calculate(
                currentSellMargin + expectedMarginResult.Value.SellMargin,
                currentBuyMargin);
            var netPotentialBuyMargin = _marginCalculationStrategyProvider.Strategy.Calculate(
                currentSellMargin,
                currentBuyMargin + expectedMarginResult.Value.BuyMargin);

            // The symbol's current net margin is swapped for the potential one inside the
            // account's used margin. For example, used 1000, current net 200 and potential sell
            // 250 give 1050.
            var totalMarginIfSellWillBeExecuted = _tradingAccountInfoRepository.TradingAccountInfo.UsedMargin -
                                                  netCurrentMargin + netPotentialSellMargin;
            var totalMarginIfBuyWillBeExecuted = _tradingAccountInfoRepository.TradingAccountInfo.UsedMargin -
                                                 netCurrentMargin + netPotentialBuyMargin;

            // The side with the smaller resulting total margin decides the check.
            return Math.Min(totalMarginIfSellWillBeExecuted, totalMarginIfBuyWillBeExecuted);
        }

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MarginEnoughService));

        private async Task<ExpectedMargin?> GetExpectedMarginsAsync(ISymbol symbolModel, Size size)
        {
            var getExpectedMarginResult = await _expectedMarginRepository.GetExpectedMarginAsync(symbolModel, size);

            // A failed lookup becomes null, which the caller treats as "cannot tell".
            return getExpectedMarginResult.Succeed ? getExpectedMarginResult.ExpectedMargin : null;
        }
    }
}
