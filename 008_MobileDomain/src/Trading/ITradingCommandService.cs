/*
 * Runs trade commands with or without notification, and exposes CommandExecuting and
 * CommandExecuted events, the latter carrying a TradeOperationResult.
 */
using System;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading;

public interface ITradingCommandService
{
    event Action<ITradeCommand, TradeOperationResult> CommandExecuted;
    event Action<ITradeCommand> CommandExecuting;

    void ExecuteCommandWithNotification(ITradeCommand tradeCommand);
    void ExecuteCommandSilently(ITradeCommand tradeCommand);
}
