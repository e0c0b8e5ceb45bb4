/*
 * Doubles an open position with a market order. It can run only while the symbol status allows
 * market-order modification for the position's trade side. It builds the trade command from the
 * stored method name, the ReversePosition VWAP mode and the tolerance setting read at build time.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions.DoublePosition
{
    public class DoublePositionCommand : PositionCommandBase, IDoublePositionCommand
    {
        /// <summary>
        /// Method name passed unchanged into the double trade command.
        /// </summary>
        private readonly string _methodName;

        public DoublePositionCommand(
            IPosition position,
            string methodName,
            IPositionCommandExecutionContext executionContext,
            ITradingCommandService tradingCommandService,
            IServerConnectionStatusProvider serverConnectionStatusProvider,
            IModifyPositionCommandFactory modifyPositionCommandFactory,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService)
            : base(position, executionContext, tradingCommandService, serverConnectionStatusProvider, modifyPositionCommandFactory, symbolStatusValueSourceFactory, quickTradeCheckToleranceSettingsService)
        {
            _methodName = methodName;
        }

        protected override bool CanExecutePositionCommand()
        {
            // The check depends on the side, so one symbol can allow doubling a position on one
            // side and refuse it on the other.
            return SymbolStatusValueSource.Value.IsMarketOrderModificationAllowed(Position.TradeSide);
        }

        protected override ITradeCommand GetPositionCommand()
        {
            // The VWAP mode is fixed here and cannot be supplied by the caller, unlike
            // ClosePositionCommand, which stores the mode it is given.
            return ModifyPositionCommandFactory.DoublePositionCommand(Position, _methodName, Domain.Trading.Parameters.VwapCalculationMode.ReversePosition, QuickTradeCheckToleranceSettingsService.CheckTolerance);
        }
    }
}
