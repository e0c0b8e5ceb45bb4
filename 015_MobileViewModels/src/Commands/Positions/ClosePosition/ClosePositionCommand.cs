/*
 * Closes one position at market. It can run only while the symbol status allows market-order
 * closes, and it builds the close trade command from the stored method name, the VWAP mode and the
 * current tolerance setting. Its confirmation and tap subclasses reuse both pieces and change only
 * when execution goes ahead.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions.ClosePosition
{
    public class ClosePositionCommand : PositionCommandBase, IClosePositionCommand
    {
        /// <summary>
        /// Method name passed unchanged into the close trade command.
        /// </summary>
        private readonly string _method;
        private readonly VwapCalculationMode _vwapCalculationMode;

        public ClosePositionCommand(
            IPosition position,
            IPositionCommandExecutionContext executionContext,
            string method,
            VwapCalculationMode vwapCalculationMode,
            ITradingCommandService tradingCommandService,
            IServerConnectionStatusProvider serverConnectionStatusProvider,
            IModifyPositionCommandFactory modifyPositionCommandFactory,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService)
            : base(position, executionContext, tradingCommandService, serverConnectionStatusProvider, modifyPositionCommandFactory, symbolStatusValueSourceFactory, quickTradeCheckToleranceSettingsService)
        {
            _method = method;
            _vwapCalculationMode = vwapCalculationMode;
        }

        /// <summary>
        /// Only the symbol's market close permission is checked here, with no dependence on the
        /// position's side.
        /// </summary>
        protected override bool CanExecutePositionCommand()
        {
            return SymbolStatusValueSource.Value.IsMarketOrderCloseAllowed;
        }

        protected override ITradeCommand GetPositionCommand()
        {
            // CheckTolerance is read each time a command is built rather than captured in the
            // constructor, so a changed tolerance setting applies to the next close.
            return ModifyPositionCommandFactory.ClosePositionCommand(Position, _method, QuickTradeCheckToleranceSettingsService.CheckTolerance, _vwapCalculationMode);
        }
    }
}
