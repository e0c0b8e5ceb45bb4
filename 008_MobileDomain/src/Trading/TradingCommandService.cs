/*
 * Runs trade commands and limits how many run at once. Each command either starts right away or
 * waits in a first-in, first-out queue, depending on what the strategy allows for the current
 * number of running commands. When a command reports Done or Error, it is unhooked and removed
 * from the running set. CommandExecuted listeners are told unless the command was silent and
 * succeeded. Then at most one waiting command is started. Silent commands skip CommandExecuting
 * entirely, and on failure they still notify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Parameters;

namespace Mobile.Domain.Trading;

[Export(typeof(ITradingCommandService))]
public class TradingCommandService : ITradingCommandService
{
    private readonly ICommandExecutionStrategy _commandExecutionStrategy;
    private readonly ITradeErrorProcessingService _errorProcessingService;

    /// <summary>
    /// A HashSet stores the same delegate instance only once, so adding it twice subscribes it
    /// once.
    /// </summary>
    private readonly HashSet<Action<ITradeCommand, TradeOperationResult>> _commandExecutedListeners = new();
    /// <summary>
    /// Holds commands whose successful completion must not notify listeners. Each entry is removed
    /// once its command finishes.
    /// </summary>
    private readonly HashSet<ITradeCommand> _commandsToExecuteSilently = new();
    private readonly HashSet<ITradeCommand> _executingCommands = new();
    /// <summary>
    /// Commands refused by the strategy wait here and are started in arrival order as running
    /// commands finish.
    /// </summary>
    private readonly Queue<ITradeCommand> _waitingCommands = new();

    public TradingCommandService(ITradeErrorProcessingService errorProcessingService, ICommandExecutionStrategy commandExecutionStrategy)
    {
        _errorProcessingService = errorProcessingService;
        _commandExecutionStrategy = commandExecutionStrategy;
    }

    public event Action<ITradeCommand> CommandExecuting;

    public event Action<ITradeCommand, TradeOperationResult> CommandExecuted
    {
        add => _commandExecutedListeners.Add(value);
        remove => _commandExecutedListeners.Remove(value);
    }

    public void ExecuteCommandWithNotification(ITradeCommand tradeCommand) => ExecuteCommand(tradeCommand, TradeCommandExecutionMode.WithNotification);

    public void ExecuteCommandSilently(ITradeCommand tradeCommand) => ExecuteCommand(tradeCommand, TradeCommandExecutionMode.Silent);

    private void ExecuteCommand(ITradeCommand tradeCommand, TradeCommandExecutionMode tradeCommandExecutionMode)
    {
        var shouldExecuteSilently = tradeCommandExecutionMode == TradeCommandExecutionMode.Silent;
        if (tradeCommandExecutionMode != TradeCommandExecutionMode.Silent) CommandExecuting.Raise(tradeCommand);
        // The strategy is given the count of commands started and not yet finished.
        if (_commandExecutionStrategy.CanExecuteCommand(_executingCommands.Count)) ImmediateExecuteCommand(tradeCommand);
        else _waitingCommands.Enqueue(tradeCommand);

        if (shouldExecuteSilently) _commandsToExecuteSilently.Add(tradeCommand);
    }

    private void ImmediateExecuteCommand(ITradeCommand command)
    {
        command.Done += OnCommandDone;
        command.Error += OnCommandError;
        _executingCommands.Add(command);
        command.Execute();
    }

    private void OnCommandError(object sender, OrderErrorEventArgs e)
    {
        string message = e.ErrorMessage;
        if (!string.IsNullOrEmpty(message))
        {
            _errorProcessingService.Report(message);
        }

        // A failure also counts as completion, so it frees the slot and starts the next waiting
        // command.
        OnCommandExecuted((ITradeCommand)sender, TradeOperationResult.Error);
    }

    private void OnCommandDone(ITradeCommand tradeCommand) => OnCommandExecuted(tradeCommand, TradeOperationResult.Successful);

    private void OnCommandExecuted(ITradeCommand tradeCommand, TradeOperationResult result)
    {
        // Unhooking stops a command that raises Done or Error again from being processed a second
        // time.
        tradeCommand.Done -= OnCommandDone;
        tradeCommand.Error -= OnCommandError;
        _executingCommands.Remove(tradeCommand);
        // The listeners are copied with ToArray first, so a listener may subscribe or unsubscribe
        // while they are being notified.
        if (HasErrorOrNotSilent(tradeCommand, result))
            foreach (Action<ITradeCommand, TradeOperationResult> listener in _commandExecutedListeners.ToArray())
            {
                listener.Raise(tradeCommand, result);
            }

        _commandsToExecuteSilently.Remove(tradeCommand);
        // Exactly one queued command is dequeued and started, and the strategy is not consulted
        // again.
        ExecuteWaitingCommand();
    }

    /// <summary>
    /// Errors always notify. A success notifies only when the command was not marked silent.
    /// </summary>
    private bool HasErrorOrNotSilent(ITradeCommand tradeCommand, TradeOperationResult result) => result != TradeOperationResult.Successful
                                                                                                || !_commandsToExecuteSilently.Contains(tradeCommand);

    private void ExecuteWaitingCommand()
    {
        if (_waitingCommands.Count == 0) return;
        var waitingCommand = _waitingCommands.Dequeue();
        ImmediateExecuteCommand(waitingCommand);
    }
}
