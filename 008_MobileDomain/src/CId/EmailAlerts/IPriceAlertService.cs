/*
 * Adds, updates and removes price alerts as cancellable tasks.
 */
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using CancellationToken = Core.Tools.Cancellation.IPublicCancellationToken;

namespace Mobile.Domain.CId.EmailAlerts;

public interface IPriceAlertService
{
	/// <summary>
	/// Yields the new alert's id, or null when no id comes back.
	/// </summary>
	Task<long?> AddPriceAlertAsync(string symbolName, QuoteType quoteType, ConditionType conditionType, decimal price, string alertMessage, bool showAlert, CancellationToken cancellationToken);

	/// <summary>
	/// Only the price and condition can change here; the bool reports success.
	/// </summary>
	Task<bool> UpdatePriceAlertAsync(IPriceAlert domainObject, decimal price, ConditionType conditionType, CancellationToken cancellationToken);

	Task RemovePriceAlertAsync(IPriceAlert domainObject, CancellationToken cancellationToken);
}
