/*
 * Reverses an open position with a market order. It can run only while the symbol status allows a
 * market-order reverse for the position's trade side. It builds the reverse trade command from the
 * stored method name, the ReversePosition VWAP mode and the tolerance setting read at build time.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions.ReversePosition
{
    public class ReversePositionCommand : PositionCommandBase, IReversePositionCommand
    {
        /// <summary>
        /// Method name passed unchanged into the reverse trade command.
        /// </summary>
        private readonly string _method;

        public ReversePositionCommand(
            IPosition position,
            IPositionCommandExecutionContext executionContext,
            string method,
            ITradingCommandService tradingCommandService,
            IServerConnectionStatusProvider serverConnectionStatusProvider,
            IModifyPositionCommandFactory modifyPositionCommandFactory,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService)
            : base(position, executionContext, tradingCommandService, serverConnectionStatusProvider, modifyPositionCommandFactory, symbolStatusValueSourceFactory, quickTradeCheckToleranceSettingsService)
        {
            _method = method;
        }

        protected override bool CanExecutePositionCommand()
        {
            // Permission depends on the position's current side, so the same symbol can allow
            // reversing a position on one side and refuse it on the other.
            return SymbolStatusValueSource.Value.IsMarketOrderReverseAllowed(Position.TradeSide);
        }

        protected override ITradeCommand GetPositionCommand()
        {
            // CheckTolerance is read when the command is built, so a tolerance change applies to
            // the next reverse without recreating this object.
            return ModifyPositionCommandFactory.ReversePositionCommand(Position, _method, Domain.Trading.Parameters.VwapCalculationMode.ReversePosition, QuickTradeCheckToleranceSettingsService.CheckTolerance);
        }
    }
}
