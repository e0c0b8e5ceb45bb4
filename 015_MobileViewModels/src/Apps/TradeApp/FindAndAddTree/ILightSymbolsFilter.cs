/*
 * A filter whose Text can be set, which signals Changed and tests one symbol at a time with
 * MatchesTheFilter.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

public interface ILightSymbolsFilter
{
	string Text { get; set; }
	event Action Changed;
	bool MatchesTheFilter(ILightSymbol item);
}
