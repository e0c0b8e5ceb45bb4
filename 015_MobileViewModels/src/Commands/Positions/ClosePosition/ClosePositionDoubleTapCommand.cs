/*
 * Closes one position on a double tap, but only while quick trade is enabled and set to double-tap
 * mode. In every other case the tap does nothing and no dialog is shown. When the settings allow
 * it, control goes straight to the inherited close path of ClosePositionCommand.
 */
using System.Threading.Tasks;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions.ClosePosition
{
    public class ClosePositionDoubleTapCommand : ClosePositionCommand, IClosePositionConfirmationCommand
    {
        private readonly IQuickTradeService _quickTradeService;

        public ClosePositionDoubleTapCommand(
            IPosition position,
            IPositionCommandExecutionContext executionContext,
            string method,
            VwapCalculationMode vwapCalculationMode,
            ITradingCommandService tradingCommandService,
            IServerConnectionStatusProvider serverConnectionStatusProvider,
            IModifyPositionCommandFactory modifyPositionCommandFactory,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService,
            IQuickTradeService quickTradeService)
            : base(position, executionContext, method, vwapCalculationMode, tradingCommandService, serverConnectionStatusProvider, modifyPositionCommandFactory, symbolStatusValueSourceFactory, quickTradeCheckToleranceSettingsService)
        {
            _quickTradeService = quickTradeService;
        }

        protected override async Task ExecuteForMainThread()
        {
            // All three conditions are read at tap time, so a change to the quick trade settings
            // takes effect without recreating the command. Because of &&, CanExecuteForMainThread
            // runs only when both settings match.
            if (_quickTradeService.IsQuickTradeEnabled &&
                _quickTradeService.Mode == QuickTradeMode.DoubleTap &&
                CanExecuteForMainThread())
            {
                await base.ExecuteForMainThread();
            }
        }
    }
}
