/*
 * Singleton factory that builds every kind of position trading command: plain, confirmation and
 * tap variants of close, and plain and confirmation variants of double and reverse. It holds the
 * shared services once and passes the same instances into every command it creates. As a result,
 * all of those commands see the same connection status, symbol status factory, tolerance settings,
 * dialog service and quick trade service. The caller supplies only the position, the execution
 * context, the method name and, for close commands, a VWAP mode. Each call returns a new command,
 * and the factory keeps no per-position state.
 */
using Core.Container;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.ViewModels.Commands.Positions.ClosePosition;
using Mobile.ViewModels.Commands.Positions.DoublePosition;
using Mobile.ViewModels.Commands.Positions.ReversePosition;
using Mobile.ViewModels.Dialogs.ChangePositionConfirmationDialog;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions
{
    /// <summary>
    /// One shared instance serves every caller, which is possible because only injected services
    /// are stored here.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IPositionTradingCommandsFactory))]
    public class PositionTradingCommandsFactory : IPositionTradingCommandsFactory
    {
        /// <summary>
        /// The dialog service goes only to the confirmation commands and the single-tap close. The
        /// quick trade service goes only to the single-tap and double-tap closes.
        /// </summary>
        private readonly IChangePositionConfirmationDialogService _changePositionConfirmationDialogService;
        private readonly IModifyPositionCommandFactory _modifyPositionCommandFactory;
        private readonly IQuickTradeCheckToleranceSettingsService _quickTradeCheckToleranceSettingsService;
        private readonly IQuickTradeService _quickTradeService;
        private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
        /// <summary>
        /// Not used by the factory itself; every command receives it and creates its own symbol
        /// status source from it.
        /// </summary>
        private readonly ISymbolStatusValueSourceFactory _symbolStatusValueSourceFactory;
        private readonly ITradingCommandService _tradingCommandService;

        public PositionTradingCommandsFactory(ITradingCommandService tradingCommandService,
            IServerConnectionStatusProvider serverConnectionStatusProvider, IModifyPositionCommandFactory modifyPositionCommandFactory,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService,
            IChangePositionConfirmationDialogService changePositionConfirmationDialogService, IQuickTradeService quickTradeService)
        {
            _tradingCommandService = tradingCommandService;
            _serverConnectionStatusProvider = serverConnectionStatusProvider;
            _modifyPositionCommandFactory = modifyPositionCommandFactory;
            _symbolStatusValueSourceFactory = symbolStatusValueSourceFactory;
            _quickTradeCheckToleranceSettingsService = quickTradeCheckToleranceSettingsService;
            _changePositionConfirmationDialogService = changePositionConfirmationDialogService;
            _quickTradeService = quickTradeService;
        }

        #region Methods Imlementation

        // close position command
        public IClosePositionCommand CreateClosePositionCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method, VwapCalculationMode vwapCalculationMode)
        {
            // The plain close command passes on the caller's VWAP mode. It shows no dialog and
            // ignores the quick trade settings.
            return new ClosePositionCommand(position, executionContext, method, vwapCalculationMode, _tradingCommandService, _serverConnectionStatusProvider, _modifyPositionCommandFactory, _symbolStatusValueSourceFactory, _quickTradeCheckToleranceSettingsService);
        }

        // close position confirmation command
        public IClosePositionConfirmationCommand CreateClosePositionConfirmationCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method, VwapCalculationMode vwapCalculationMode)
        {
            // Built with VwapCalculationMode.ClosePosition as its mode. It gets the dialog service
            // so that it can ask before closing.
            return new ClosePositionConfirmationCommand(
                position,
                executionContext,
                method,
                VwapCalculationMode.ClosePosition,
                _tradingCommandService,
                _serverConnectionStatusProvider,
                _modifyPositionCommandFactory,
                _symbolStatusValueSourceFactory,
                _quickTradeCheckToleranceSettingsService,
                _changePositionConfirmationDialogService
            );
        }

        // close position single tap command
        public IClosePositionCommand CreateClosePositionSingleTapCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method, VwapCalculationMode vwapCalculationMode)
        {
            // Receives both the dialog service and the quick trade service, because its quick
            // trade mode decides whether a confirmation is shown first. Its VWAP mode is
            // ClosePosition.
            return new ClosePositionSingleTapCommand(
                position,
                executionContext,
                method,
                VwapCalculationMode.ClosePosition,
                _tradingCommandService,
                _serverConnectionStatusProvider,
                _modifyPositionCommandFactory,
                _symbolStatusValueSourceFactory,
                _quickTradeCheckToleranceSettingsService,
                _changePositionConfirmationDialogService,
                _quickTradeService
            );
        }

        // close position double tap command
        public IClosePositionCommand CreateClosePositionDoubleTapCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method, VwapCalculationMode vwapCalculationMode)
        {
            // Receives the quick trade service but no dialog service, because the double-tap path
            // never asks for confirmation. Its VWAP mode is ClosePosition.
            return new ClosePositionDoubleTapCommand(
                position,
                executionContext,
                method,
                VwapCalculationMode.ClosePosition,
                _tradingCommandService,
                _serverConnectionStatusProvider,
                _modifyPositionCommandFactory,
                _symbolStatusValueSourceFactory,
                _quickTradeCheckToleranceSettingsService,
                _quickTradeService);
        }

        // double position command
        public IDoublePositionCommand CreateDoublePositionCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method)
        {
            // Here method comes before executionContext, unlike in the close and reverse
            // constructors. A swap would not compile because the two parameters have different
            // types.
            return new DoublePositionCommand(position, method, executionContext, _tradingCommandService, _serverConnectionStatusProvider, _modifyPositionCommandFactory, _symbolStatusValueSourceFactory, _quickTradeCheckToleranceSettingsService);
        }

        // double position confirmation command
        public IDoublePositionConfirmationCommand CreateDoublePositionConfirmationCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method)
        {
            // Same arguments as the plain double command, plus the dialog service used for
            // confirmation.
            return new DoublePositionConfirmationCommand(position, method, executionContext, _tradingCommandService, _serverConnectionStatusProvider, _modifyPositionCommandFactory, _symbolStatusValueSourceFactory, _quickTradeCheckToleranceSettingsService, _changePositionConfirmationDialogService);
        }

        // reverse position command
        public IReversePositionCommand CreateReversePositionCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method)
        {
            // Takes no VWAP mode from the caller, because ReversePositionCommand fixes the mode
            // itself when it builds the trade command.
            return new ReversePositionCommand(position, executionContext, method, _tradingCommandService, _serverConnectionStatusProvider, _modifyPositionCommandFactory, _symbolStatusValueSourceFactory, _quickTradeCheckToleranceSettingsService);
        }

        // reverse position confirmation command
        public IReversePositionConfirmationCommand CreateReversePositionConfirmationCommand(IPosition position, IPositionCommandExecutionContext executionContext, string method)
        {
            // Same arguments as the plain reverse command, plus the dialog service used for
            // confirmation.
            return new ReversePositionConfirmationCommand(position, executionContext, method, _tradingCommandService, _serverConnectionStatusProvider, _modifyPositionCommandFactory, _symbolStatusValueSourceFactory, _quickTradeCheckToleranceSettingsService, _changePositionConfirmationDialogService);
        }

        #endregion
    }
}
