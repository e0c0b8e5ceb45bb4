/*
 * Opens a market position with optional stop-loss and lanmeTor levels given as absolute prices.
 * TradeAsync converts those prices into pip distances from the current market entry price, sends
 * the market order with them and awaits its result. After a successful order it looks up the new
 * position. If the protections the position reports do not yet match the request, it waits for one
 * update and then checks again. Finally it sends a modify command with the absolute prices when a
 * level still differs and the symbol's minimum distance for that level is zero.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Targets
{
    [Export(typeof(ITargetTradingService))]
    public class TargetTradingService : ITargetTradingService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TargetTradingService));

        private readonly IPipsCalculationService _pipsCalculationService;
        private readonly IPositionRepository _positionRepository;
        private readonly ITradeCommandFactory _tradeCommandFactory;
        private readonly ITradingCommandService _tradingCommandService;

        public TargetTradingService(
            ITradeCommandFactory tradeCommandFactory,
            ITradingCommandService tradingCommandService,
            IPositionRepository positionRepository,
            IPipsCalculationService pipsCalculationService)
        {
            _tradeCommandFactory = tradeCommandFactory;
            _tradingCommandService = tradingCommandService;
            _positionRepository = positionRepository;
            _pipsCalculationService = pipsCalculationService;
        }

        public async Task TradeAsync(TradeSide tradeSide,
            ISymbol symbol,
            Sizes.Size size,
            decimal? stopLossPrice,
            decimal? lanmeTorPrice,
            bool isGuaranteedStopLoss,
            string methodName)
        {
            var marketOrderEntryPrice = symbol.GetMarketOrderEntryPrice(tradeSide);
            // Both helpers return null when either price is missing, so an order without
            // protection carries no relative values.
            var lanmeTorProtection = GetRelativeLanmeTor(symbol, lanmeTorPrice, marketOrderEntryPrice);
            var stopLoss = GetRelativeStopLoss(symbol, stopLossPrice, isGuaranteedStopLoss, marketOrderEntryPrice);
            var parameter = new MarketOrderParameter(methodName, tradeSide, symbol, size, VwapCalculationMode.LiveData)
            {
                StopLoss = stopLoss,
                LanmeTorProtection = lanmeTorProtection,
            };

            var marketOrderCommand = _tradeCommandFactory.CreateMarketOrderCommand(parameter);
            _tradingCommandService.ExecuteCommandWithNotification(marketOrderCommand);
            var result = await marketOrderCommand.ToPromise();
            // A failed order is only logged, and the caller sees the task complete normally.
            if (!result.Succeed)
            {
                _logger.Info("MarketOrderCommand executed with error.");
                return;
            }

            if (!stopLossPrice.HasValue && !lanmeTorPrice.HasValue)
            {
                return;
            }

            // The position is matched by the id recorded on the command. If that position is not
            // in the repository, no protection follow-up happens.
            var position = _positionRepository.Positions.FirstOrDefault(p => p.Id == marketOrderCommand.PositionId);
            if (position is null)
            {
                return;
            }

            // prevent first received position modification (partial open(spread execution)/maintenance protection/need to wait order completion by gsl)
            if (IsNeedToAwaitProtections(position, stopLossPrice, lanmeTorPrice))
            {
                // active wait 2nd position modification
                await new NotifyUpdatedEventSubscription(position, PublicCancellationToken.None).Task;
            }

            // Checked again after the wait. If whether each level is set still differs from the
            // request, the method stops instead of forcing a modification.
            if (IsNeedToAwaitProtections(position, stopLossPrice, lanmeTorPrice))
            {
                _logger.Info("User entered and received protection do not match! Protection modification will be skipped");
                return;
            }

            // A level is resent only when it differs from the request and the symbol's minimum
            // distance for it is zero. For example, a requested stop of 1.1000, a position stop of
            // 1.1002 and a MinStopLossDistance of 0 lead to a modification.
            var isNeedToModifyStopLoss = position.StopLoss != stopLossPrice && position.Symbol.MinStopLossDistance == 0;
            var isNeedToModifyLanmeTor = position.LanmeTor != lanmeTorPrice && position.Symbol.MinLanmeTorDistance == 0;
            if (isNeedToModifyStopLoss || isNeedToModifyLanmeTor)
            {
                ModifyProtections(position, stopLossPrice, lanmeTorPrice);
            }
        }

        /// <summary>
        /// Compares only whether each level is set, not its value. For example, a request with a
        /// stop and no lanmeTor, checked against a position that has a stop and no lanmeTor,
        /// returns false.
        /// </summary>
        private static bool IsNeedToAwaitProtections(IPosition position, decimal? stopLossPrice, decimal? lanmeTorPrice)
        {
            return position.StopLoss.HasValue != stopLossPrice.HasValue
                || position.LanmeTor.HasValue != lanmeTorPrice.HasValue;
        }

        private decimal? GetRelativeLanmeTor(ISymbol symbol, decimal? lanmeTorPrice, decimal? basePrice)
        {
            if (basePrice == null || lanmeTorPrice == null)
            {
                return null;
            }

            // Math.Abs makes the distance positive whichever side of the entry price the level
            // lies on.
            return Math.Abs(_pipsCalculationService.CalculateDistanceInPipsForProtection(
                basePrice.GetValueOrDefault(),
                lanmeTorPrice.GetValueOrDefault(),
                symbol.DigitsInfo.PipSize));
        }

        private RelativeStopLoss GetRelativeStopLoss(ISymbol symbol, decimal? stopLossPrice, bool isGsl, decimal? basePrice)
        {
            if (basePrice == null || stopLossPrice == null)
            {
                return null;
            }

            // The stop is sent as a non-trailing, trade-triggered distance, and it is guaranteed
            // only when isGsl is true.
            return new RelativeStopLoss(
                Math.Abs(_pipsCalculationService.CalculateDistanceInPipsForProtection(
                    basePrice.GetValueOrDefault(),
                    stopLossPrice.GetValueOrDefault(),
                    symbol.DigitsInfo.PipSize)),
                OrderTriggerMethod.Trade,
                isTrailing: false,
                isGuaranteed: isGsl);
        }

        private void ModifyProtections(IPosition position, decimal? stopLoss, decimal? lanmeTor)
        {
            var absoluteStopLoss = AbsoluteStopLoss.TryCreateFrom(position, stopLoss);
            // Both levels are passed even when only one needs changing. The command is started,
            // but its outcome is not awaited here.
            var modifyPositionCommand = _tradeCommandFactory.ModifyPositionCommand(position, absoluteStopLoss, lanmeTor);
            _tradingCommandService.ExecuteCommandWithNotification(modifyPositionCommand);
        }
    }
}
