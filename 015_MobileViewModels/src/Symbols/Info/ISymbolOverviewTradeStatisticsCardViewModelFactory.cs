/*
 * Builds a trade statistics card for the symbol held by the given symbol context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Async;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Symbols.Info
{
	public interface ISymbolOverviewTradeStatisticsCardViewModelFactory
	{
		ISymbolOverviewTradeStatisticsCardViewModel Create(ISymbolContext symbolContext);
	}
}
