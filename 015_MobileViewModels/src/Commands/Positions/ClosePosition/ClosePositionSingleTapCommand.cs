/*
 * Closes one position on a single tap, with the quick trade settings deciding whether a
 * confirmation dialog comes first. ShouldExecute chooses the path and calls ShowConfirmation when
 * a dialog is needed. ExecuteForMainThread then checks executability again before running the
 * inherited close of ClosePositionCommand.
 */
using System.Threading.Tasks;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Dialogs.ChangePositionConfirmationDialog;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions.ClosePosition
{
    public class ClosePositionSingleTapCommand : ClosePositionCommand
    {
        private readonly IChangePositionConfirmationDialogService _changePositionConfirmationDialogService;
        private readonly IQuickTradeService _quickTradeService;

        public ClosePositionSingleTapCommand(
            IPosition position,
            IPositionCommandExecutionContext executionContext,
            string method,
            VwapCalculationMode vwapCalculationMode,
            ITradingCommandService tradingCommandService,
            IServerConnectionStatusProvider serverConnectionStatusProvider,
            IModifyPositionCommandFactory modifyPositionCommandFactory,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService,
            IChangePositionConfirmationDialogService changePositionConfirmationDialogService,
            IQuickTradeService quickTradeService)
            : base(position, executionContext, method, vwapCalculationMode, tradingCommandService, serverConnectionStatusProvider, modifyPositionCommandFactory, symbolStatusValueSourceFactory, quickTradeCheckToleranceSettingsService)
        {
            _changePositionConfirmationDialogService = changePositionConfirmationDialogService;
            _quickTradeService = quickTradeService;
        }

        protected override async Task ExecuteForMainThread()
        {
            // The decision is awaited before anything else because it may be waiting on the
            // dialog.
            var shouldExecute = await ShouldExecute();

            // Checked after the decision because a dialog answer can arrive long after the tap,
            // when the command may no longer be executable.
            if (shouldExecute && CanExecuteForMainThread())
            {
                await base.ExecuteForMainThread();
            }
        }

        private async Task<bool> ShouldExecute()
        {
            // With quick trade switched off, a single tap can still close the position, but only
            // after confirmation.
            if (!_quickTradeService.IsQuickTradeEnabled)
            {
                return await ShowConfirmation();
            }

            // Examples: quick trade on with mode SingleTap closes at once;
            // SingleTapWithConfirmation asks first; DoubleTap or any other mode reaches default
            // and returns false, so a single tap never closes in those modes.
            switch (_quickTradeService.Mode)
            {
                case QuickTradeMode.SingleTap:
                    return true;
                case QuickTradeMode.SingleTapWithConfirmation:
                    return await ShowConfirmation();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Uses the same title and message template as ClosePositionConfirmationCommand, so both
        /// close paths show the same dialog.
        /// </summary>
        private async Task<bool> ShowConfirmation()
        {
            return await _changePositionConfirmationDialogService.ShowDialogAsync(Position, MobileStrings.Positions_CloseOneConfirmationTitle, MobileStrings.ClosePosition_0_1_of_2_PID_3);
        }
    }
}
