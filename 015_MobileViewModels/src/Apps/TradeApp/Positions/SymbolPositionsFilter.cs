/*
 * Keeps only positions whose symbol name equals the name of the current symbol context value, and
 * raises Changed each time that value changes so callers can re-apply the filter.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

public class SymbolPositionsFilter : IRepositoryItemsFilter<IPosition>, IDisposable
{
	private readonly ISymbolContext _symbolContext;

	public SymbolPositionsFilter(ISymbolContext symbolContext)
	{
		_symbolContext = symbolContext;

		_symbolContext.ValueChanged += OnSymbolContextValueChanged;
	}

	public event Action? Changed;

	public bool MatchesTheFilter(IPosition position)
	{
		return position.Symbol.Name == _symbolContext.Value.Name;
	}

	private void OnSymbolContextValueChanged()
	{
		Changed.Raise();
	}

	public void Dispose()
	{
		// Detaches the handler added in the constructor; otherwise the context keeps referencing
		// this filter.
		_symbolContext.ValueChanged -= OnSymbolContextValueChanged;
	}
}
