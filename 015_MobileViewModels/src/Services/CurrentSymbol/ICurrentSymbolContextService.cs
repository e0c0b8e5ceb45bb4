/*
 * Exposes the current symbol context and an event raised when it changes.
 */
using System;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Services.CurrentSymbol;

public interface ICurrentSymbolContextService
{
	ISymbolContext CurrentSymbolContext { get; }

	event Action SymbolContextChanged;
}
