/*
 * Price alert fields carried for a deep link: symbol name, spot price and its type, condition and
 * comment.
 */
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;

namespace Mobile.Domain.CId.EmailAlerts;

public interface IPriceAlertForDeepLink : ISymbolNameInfo
{
	SpotPriceType SpotPriceType { get; }

	ConditionType ConditionType { get; }

	decimal SpotPrice { get; }

	string Comment { get; }
}
