/*
 * Wraps one light symbol as a tree row, exposing its name and description and a command bound to a
 * pick callback.
 */
using System;
using Core.Binding.Core;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.TradeApp.FindSymbol;

/// <summary>
/// One symbol row of the find-symbol page; tapping it picks the symbol.
/// </summary>
public sealed class FindSymbolItemViewModel : ViewModel, IDisposable
{
	public FindSymbolItemViewModel(ILightSymbol symbol, Action<ILightSymbol> pick)
	{
		Symbol = symbol;
		// The lambda captures this row's symbol, so running the command passes exactly that symbol
		// to pick.
		SelectCommand = new MobileRelayCommand(() => pick(symbol));
	}

	public ILightSymbol Symbol { get; }

	public string Name => Symbol.Name;

	public string Description => Symbol.Description;

	public IMobileCommand SelectCommand { get; }

	public override void Dispose()
	{
		// The row created this command itself, so it disposes it.
		SelectCommand.Dispose();
		base.Dispose();
	}
}
