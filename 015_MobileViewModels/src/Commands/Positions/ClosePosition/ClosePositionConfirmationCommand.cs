/*
 * Closes one position only after the user confirms in the change-position dialog, which is shown
 * with the close title and the close message template for that position. The close itself is
 * inherited unchanged from ClosePositionCommand; this class only puts the dialog in front of it.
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
    public class ClosePositionConfirmationCommand : ClosePositionCommand, IClosePositionConfirmationCommand
    {
        private readonly IChangePositionConfirmationDialogService _changePositionConfirmationDialogService;

        public ClosePositionConfirmationCommand(
            IPosition position,
            IPositionCommandExecutionContext executionContext,
            string method,
            VwapCalculationMode vwapCalculationMode,
            ITradingCommandService tradingCommandService,
            IServerConnectionStatusProvider serverConnectionStatusProvider,
            IModifyPositionCommandFactory modifyPositionCommandFactory,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService,
            IChangePositionConfirmationDialogService changePositionConfirmationDialogService)
            : base(position, executionContext, method, vwapCalculationMode, tradingCommandService, serverConnectionStatusProvider, modifyPositionCommandFactory, symbolStatusValueSourceFactory, quickTradeCheckToleranceSettingsService)
        {
            _changePositionConfirmationDialogService = changePositionConfirmationDialogService;
        }

        protected override async Task ExecuteForMainThread()
        {
            // The position and the message template are passed together, which leaves filling in
            // the template's placeholders to the dialog service.
            var question = await _changePositionConfirmationDialogService.ShowDialogAsync(Position, MobileStrings.Positions_CloseOneConfirmationTitle, MobileStrings.ClosePosition_0_1_of_2_PID_3);
            // Executability is checked again after the dialog because the user may answer long
            // after the command was enabled, and the connection or symbol status can change in the
            // meantime. A no answer, or a command that is no longer executable, ends without
            // closing.
            if (question && CanExecuteForMainThread())
            {
                await base.ExecuteForMainThread();
            }
        }
    }
}
