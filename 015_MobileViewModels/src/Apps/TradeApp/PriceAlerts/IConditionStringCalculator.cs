/*
 * Turns a quote type and a condition type into display text, and raises CacheCleared when its
 * cache is dropped.
 */
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

public interface IConditionStringCalculator
{
	event Action CacheCleared;

	string GetConditionString(QuoteType quoteType, ConditionType conditionType);
}
