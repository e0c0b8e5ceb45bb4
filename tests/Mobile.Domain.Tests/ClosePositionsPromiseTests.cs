/*
 * Checks that a trade command's promise waits for the command: ToPromise on a command still in the
 * NotExecuted state does not resolve until the command raises Done.
 */
using System;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Tests;

public class ClosePositionsPromiseTests
{
    /// <summary>
    /// Closing all positions chains each close command's promise before the command runs: a
    /// command not executed yet resolves when it is done.
    /// </summary>
    [Fact]
    public void A_close_command_not_executed_yet_resolves_when_it_is_done()
    {
        var command = new Command();
        PromiseResult result = null;

        command.ToPromise().OnSuccess(r => result = r);
        Assert.Null(result);

        command.Finish();
        Assert.Same(PromiseResult.Success, result);
    }

    private sealed class Command : ITradeCommand
    {
        public TradeCommandState State { get; private set; } = TradeCommandState.NotExecuted;
        public ISymbol Symbol => null;
        public string SymbolName => "EURUSD";
        public event Action<ITradeCommand> Done;
        /// <summary>
        /// Error has empty accessors, so no handler is ever attached or called.
        /// </summary>
        public event Action<ITradeCommand, OrderErrorEventArgs> Error { add { } remove { } }
        public void Execute() { }
        public ErrorCode? ErrorCode => null;
        public string ServerErrorMessage => null;

        /// <summary>
        /// Sets the state to Done before raising Done, so a handler that reads State sees the
        /// finished command.
        /// </summary>
        public void Finish()
        {
            State = TradeCommandState.Done;
            Done?.Invoke(this);
        }
    }
}
