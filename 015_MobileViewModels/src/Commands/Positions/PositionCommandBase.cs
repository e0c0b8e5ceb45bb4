/*
 * Runs the command built by the derived class under an execution context claim and waits for its
 * Done or Error event before releasing the claim. The symbol status source, server readiness and
 * the context's changes all re-raise CanExecuteChanged. Commands that share one context therefore
 * block each other while any of them runs.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions
{
    /// <summary>
    /// A command that sends one trade command for a position. It can execute while the server is
    /// ready, no other command of the same execution context runs, and the symbol status allows
    /// the derived command's operation.
    /// </summary>
    public abstract class PositionCommandBase : AsyncMobileCommandBase
    {
        /// <summary>
        /// It may be shared by several commands, and it is the only thing here that stops two of
        /// them from sending at the same time.
        /// </summary>
        private readonly IPositionCommandExecutionContext _executionContext;
        private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
        private readonly ITradingCommandService _tradingCommandService;

        protected PositionCommandBase(
            IPosition position,
            IPositionCommandExecutionContext executionContext,
            ITradingCommandService tradingCommandService,
            IServerConnectionStatusProvider serverConnectionStatusProvider,
            IModifyPositionCommandFactory modifyPositionCommandFactory,
            ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
            IQuickTradeCheckToleranceSettingsService quickTradeCheckToleranceSettingsService)
        {
            Position = position;
            _executionContext = executionContext;
            _tradingCommandService = tradingCommandService;
            _serverConnectionStatusProvider = serverConnectionStatusProvider;
            ModifyPositionCommandFactory = modifyPositionCommandFactory;
            QuickTradeCheckToleranceSettingsService = quickTradeCheckToleranceSettingsService;

            // Created here for the position's symbol and owned by this object, so Dispose disposes
            // it. Derived classes can read it for their own check.
            SymbolStatusValueSource = symbolStatusValueSourceFactory.CreateValueSource(position.Symbol);
            SymbolStatusValueSource.Invalidated += RaiseCanExecuteChanged;
            _serverConnectionStatusProvider.IsReadyChanged += RaiseCanExecuteChanged;
            _executionContext.IsExecutingChanged += RaiseCanExecuteChanged;
        }

        protected IPosition Position { get; }

        protected IValueSourcePerDependency<ISymbolStatus> SymbolStatusValueSource { get; }

        protected IModifyPositionCommandFactory ModifyPositionCommandFactory { get; }

        protected IQuickTradeCheckToleranceSettingsService QuickTradeCheckToleranceSettingsService { get; }

        protected abstract bool CanExecutePositionCommand();

        protected abstract ITradeCommand GetPositionCommand();

        protected override bool CanExecuteForMainThread()
        {
            return _serverConnectionStatusProvider.IsReady
                   && !_executionContext.IsExecuting
                   && CanExecutePositionCommand();
        }

        /// <summary>
        /// Sends the trade command and completes when the server has answered (Done or Error).
        /// </summary>
        protected override async Task ExecuteForMainThread()
        {
            // The claim is atomic, so a second tap, or another command on the same context that
            // got past CanExecute, returns here without sending anything.
            if (!_executionContext.TryBeginExecution())
                return;

            try
            {
                var command = GetPositionCommand();
                // RunContinuationsAsynchronously keeps the rest of this method from running inside
                // the Done or Error handler that completes the task.
                var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                Action<ITradeCommand> onDone = _ => completion.TrySetResult(true);
                // An error also completes the task, with false. The result is never inspected, so
                // both outcomes simply end the execution.
                Action<ITradeCommand, OrderErrorEventArgs> onError = (_, _) => completion.TrySetResult(false);
                command.Done += onDone;
                command.Error += onError;
                try
                {
                    // Handlers are attached before sending, so an immediate reply is not missed.
                    // If neither event is ever raised, the await never ends and the context stays
                    // claimed.
                    _tradingCommandService.ExecuteCommandWithNotification(command);
                    await completion.Task;
                }
                finally
                {
                    command.Done -= onDone;
                    command.Error -= onError;
                }
            }
            finally
            {
                // Releases the context even when building or sending the command throws, so other
                // commands become executable again.
                _executionContext.EndExecution();
            }
        }

        /// <summary>
        /// Unsubscribes before disposing the owned status source; the execution context is passed
        /// in, so it is not disposed.
        /// </summary>
        public override void Dispose()
        {
            _executionContext.IsExecutingChanged -= RaiseCanExecuteChanged;
            _serverConnectionStatusProvider.IsReadyChanged -= RaiseCanExecuteChanged;
            SymbolStatusValueSource.Invalidated -= RaiseCanExecuteChanged;
            SymbolStatusValueSource.Dispose();
            base.Dispose();
        }
    }
}
