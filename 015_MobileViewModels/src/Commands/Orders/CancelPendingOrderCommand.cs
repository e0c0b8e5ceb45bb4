/*
 * Asks the user to confirm cancelling one pending order and, on a yes, builds a cancel trade
 * command for that order and hands it to the trading command service. Whether the command can run
 * depends on two live inputs: the server connection's readiness and the status of the order's
 * symbol. A change in either raises CanExecuteChanged. The constructor subscribes to both sources
 * and Dispose removes those subscriptions, so each instance must be disposed to release its
 * handlers and its status source.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Delete;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Commands.Orders
{
    [Export(typeof(ICancelPendingOrderCommand))]
    public class CancelPendingOrderCommand : AsyncMobileCommandWithBusyBase, ICancelPendingOrderCommand
    {
        private readonly IDialogService _dialogService;
        private readonly IOrder _order;
        private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
        private readonly ISizeFormatter _sizeFormatter;
        /// <summary>
        /// Status source for this order's symbol, created in the constructor; this command owns it
        /// and disposes it in Dispose.
        /// </summary>
        private readonly IValueSourcePerDependency<ISymbolStatus> _symbolStatusValueSource;
        private readonly ITradeCommandFactory _tradeCommandFactory;
        private readonly ITradingCommandService _tradingCommandService;

        public CancelPendingOrderCommand(
            IOrder order,
            IDialogService dialogService,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            ITradeCommandFactory tradeCommandFactory,
            ITradingCommandService tradingCommandService,
            ISizeFormatter sizeFormatter,
            IBusyAsyncOperationFactory busyAsyncOperationFactory,
            IServerConnectionStatusProvider serverConnectionStatusProvider)
            : base(busyAsyncOperationFactory, true)
        {
            _order = order;
            _dialogService = dialogService;
            _tradeCommandFactory = tradeCommandFactory;
            _tradingCommandService = tradingCommandService;
            _sizeFormatter = sizeFormatter;
            _serverConnectionStatusProvider = serverConnectionStatusProvider;

            _symbolStatusValueSource = symbolStatusValueSourceFactory.CreateValueSource(_order.Symbol);
            // Symbol status invalidation and readiness changes only make the UI re-query
            // CanExecuteImpl; neither of them starts execution.
            _symbolStatusValueSource.Invalidated += RaiseCanExecuteChanged;
            _serverConnectionStatusProvider.IsReadyChanged += OnServerConnectionStatusProviderIsReadyChanged;
        }

        private void OnServerConnectionStatusProviderIsReadyChanged()
        {
            RaiseCanExecuteChanged();
        }

        protected override async Task ExecuteImpl()
        {
            // The size is formatted for the order's symbol. The message then fills five
            // placeholders in order: order type, formatted size, symbol name, entry price and
            // order id.
            var size = _sizeFormatter.Format(_order.SubmittedSize, _order.Symbol);
            var message = string.Format(
                MobileStrings.CancelOrder_0_1_of_2_at_3_OID_4,
                _order.TypeString,
                size,
                _order.SymbolName,
                _order.EntryPrice,
                _order.Id);
            var question = await _dialogService.ShowConfirmationAsync(
                MobileStrings.Orders_CancelOneConfirmationTitle,
                message,
                MobileStrings.YesCancelOrder,
                MobileStrings.NoKeepIt);
            // Only a dialog result for which SucceededWith(true) holds counts as a yes; any other
            // result returns without sending a cancel.
            var answer = question.SucceededWith(true);
            if (!answer)
            {
                return;
            }

            // The cancel command is built from the same order instance that the dialog described.
            var command = _tradeCommandFactory.CancelOrderCommand(_order);
            _tradingCommandService.ExecuteCommandWithNotification(command);
        }

        protected override bool CanExecuteImpl()
        {
            // Readiness is tested first, and because of && the symbol status value is read only
            // while the server connection is ready.
            return _serverConnectionStatusProvider.IsReady
                   && _symbolStatusValueSource.Value.IsPendingOrderCancelAllowed;
        }

        public override void Dispose()
        {
            // Handlers are detached before the status source is disposed, so no Invalidated
            // callback can reach this command after its source is gone.
            _serverConnectionStatusProvider.IsReadyChanged -= OnServerConnectionStatusProviderIsReadyChanged;
            _symbolStatusValueSource.Invalidated -= RaiseCanExecuteChanged;
            _symbolStatusValueSource.Dispose();
            base.Dispose();
        }
    }
}
