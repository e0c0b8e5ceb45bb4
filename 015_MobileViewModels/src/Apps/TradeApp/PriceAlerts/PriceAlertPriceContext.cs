using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

/// <summary>
/// Holds the price, condition and quote side of the alert being created. Setting a value that is
/// already held raises nothing; any other value raises its own change event.
/// </summary>
public class PriceAlertPriceContext : IPriceAlertPriceContext
{
	private decimal _price;
	private ConditionType _conditionType;
	private QuoteType _quoteType;

	public decimal Price
	{
		get => _price;
		set
		{
			if (_price == value)
				return;

			_price = value;
			PriceChanged?.Invoke();
		}
	}

	public ConditionType ConditionType
	{
		get => _conditionType;
		set
		{
			if (_conditionType == value)
				return;

			_conditionType = value;
			ConditionTypeChanged?.Invoke();
		}
	}

	public QuoteType QuoteType
	{
		get => _quoteType;
		set
		{
			if (_quoteType == value)
				return;

			_quoteType = value;
			QuoteTypeChanged?.Invoke();
		}
	}

	public event Action PriceChanged;
	public event Action ConditionTypeChanged;
	public event Action QuoteTypeChanged;
}
