/*
 * Root memento with one setting, ShowPopup, which is true for every newly constructed instance.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    public class CreateNewPriceAlertMemento : IRootMemento
    {
        public CreateNewPriceAlertMemento()
        {
            ShowPopup = true;
        }

        public bool ShowPopup { get; set; }
    }
}
