/*
 * Execute starts a trade command, State tracks its progress, and the Done or Error events report
 * the outcome, with error details.
 */
using System;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Trading.Commands;

public interface ITradeCommand
{
	TradeCommandState State { get; }
	ISymbol Symbol { get; }
	string SymbolName { get; }
	event Action<ITradeCommand> Done;
	event Action<ITradeCommand, OrderErrorEventArgs> Error;
	void Execute();
	ErrorCode? ErrorCode { get; }
	string ServerErrorMessage { get; }
}
