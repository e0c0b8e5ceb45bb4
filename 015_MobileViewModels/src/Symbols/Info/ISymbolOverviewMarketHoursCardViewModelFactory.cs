/*
 * Builds a market hours card for the symbol held in a symbol context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Symbols.Info
{
	public interface ISymbolOverviewMarketHoursCardViewModelFactory
	{
		ISymbolOverviewMarketHoursCardViewModel Create(ISymbolContext symbolContext);
	}
}
