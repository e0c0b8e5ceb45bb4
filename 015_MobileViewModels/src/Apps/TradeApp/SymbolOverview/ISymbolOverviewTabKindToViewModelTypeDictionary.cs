/*
 * Returns a map from symbol overview tab kinds to view model types.
 */
using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview
{
	public interface ISymbolOverviewTabKindToViewModelTypeDictionary
	{
		Dictionary<SymbolOverviewTabs, Type> Create();
	}
}
