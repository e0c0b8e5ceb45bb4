using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

/// <summary>
/// The alert being created, as the chart highlights it: it follows the form's price context and
/// symbol and raises Updated on each change. It has no server id yet, so its Id is 0.
/// </summary>
[Export(typeof(IPriceAlertPrototype))]
public sealed class PriceAlertPrototype : CIdNotificationBase, IPriceAlertPrototype, IDisposable
{
	private readonly IPriceAlertPriceContext _priceContext;
	private readonly ISymbolContext _symbolContext;

	public PriceAlertPrototype(IPriceAlertPriceContext priceContext, ISymbolContext symbolContext)
		: base(DateTime.UtcNow, EmailAlertType.PriceAlert)
	{
		_priceContext = priceContext;
		_symbolContext = symbolContext;
		_priceContext.PriceChanged += OnChanged;
		_priceContext.ConditionTypeChanged += OnChanged;
		_priceContext.QuoteTypeChanged += OnChanged;
		_symbolContext.ValueChanged += OnChanged;
	}

	public long Id => 0;

	public string AlertMessage => string.Empty;

	public ConditionType ConditionType => _priceContext.ConditionType;

	public string SymbolName => _symbolContext.Value?.Name ?? string.Empty;

	public decimal Price => _priceContext.Price;

	public QuoteType QuoteType => _priceContext.QuoteType;

	public bool ShowAlert => true;

	public void Update(decimal price, ConditionType condition)
	{
		_priceContext.Price = price;
		_priceContext.ConditionType = condition;
	}

	/// <summary>
	/// Takes price, condition and side of another alert into the form.
	/// </summary>
	public void UpdateFrom(IPriceAlert other)
	{
		_priceContext.QuoteType = other.QuoteType;
		Update(other.Price, other.ConditionType);
	}

	private void OnChanged()
	{
		UtcLastUpdateTime = DateTime.UtcNow;
		RaiseUpdated();
	}

	public void Dispose()
	{
		_priceContext.PriceChanged -= OnChanged;
		_priceContext.ConditionTypeChanged -= OnChanged;
		_priceContext.QuoteTypeChanged -= OnChanged;
		_symbolContext.ValueChanged -= OnChanged;
	}
}
