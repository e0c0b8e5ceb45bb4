/*
 * Mutable draft of an alert's price, condition type and quote type, with a separate change event
 * for each of the three.
 */
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

public interface IPriceAlertPriceContext
{
	decimal Price { get; set; }
	ConditionType ConditionType { get; set; }
	QuoteType QuoteType { get; set; }

	event Action PriceChanged;
	event Action ConditionTypeChanged;
	event Action QuoteTypeChanged;
}
