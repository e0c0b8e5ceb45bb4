/*
 * Builds a deep link string for one price alert.
 */
using Mobile.Domain.CId.EmailAlerts;

namespace Mobile.ViewModels.Services.Deeplink;

public interface IPriceAlertDeepLinkCreator
{
	string Create( IPriceAlertForDeepLink priceAlert );
}
