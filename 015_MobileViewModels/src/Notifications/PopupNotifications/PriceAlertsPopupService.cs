/*
 * Turns triggered price alerts from the repository into information popups titled with the price
 * alert string. It subscribes in the constructor and unsubscribes in Dispose; popups keep
 * appearing until Dispose is called.
 */
using Core.Container;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Notifications.PopupNotifications;

[Export(InstanceKind.Singleton, typeof(IPriceAlertsPopupService))]
public class PriceAlertsPopupService : IPriceAlertsPopupService
{
    private readonly ICIdPriceAlertsRepository _priceAlertsRepository;
    private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;

    public PriceAlertsPopupService(ICIdPriceAlertsRepository priceAlertsRepository,
        ISingleStatePopupNotificationFactory popupNotificationFactory)
    {
        _priceAlertsRepository = priceAlertsRepository;
        _popupNotificationFactory = popupNotificationFactory;
        _priceAlertsRepository.PriceAlertTriggered += OnPriceAlertTriggered;
    }

    /// <summary>
    /// The alert's own message is the text; an alert without one shows its symbol and price.
    /// </summary>
    private void OnPriceAlertTriggered(IPriceAlert priceAlert)
    {
        // Alerts flagged not to show are dropped without a popup.
        if (!priceAlert.ShowAlert)
        {
            return;
        }

        // A message that is empty or whitespace counts as missing. The text then becomes the
        // symbol name, a space and the price in its default string form, for example "EURUSD 1.1".
        var description = string.IsNullOrWhiteSpace(priceAlert.AlertMessage)
            ? $"{priceAlert.SymbolName} {priceAlert.Price}"
            : priceAlert.AlertMessage;

        _popupNotificationFactory.CreateInformation(MobileStrings.PriceAlert, description).Show();
    }

    public void Dispose()
    {
        _priceAlertsRepository.PriceAlertTriggered -= OnPriceAlertTriggered;
    }
}
