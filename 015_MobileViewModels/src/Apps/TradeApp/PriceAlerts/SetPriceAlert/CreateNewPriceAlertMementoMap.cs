/*
 * Registers the memento's ShowPopup under its property name with a getter and a setter; it is the
 * only mapped member.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    public class CreateNewPriceAlertMementoMap : ClassMap<CreateNewPriceAlertMemento>
    {
        public CreateNewPriceAlertMementoMap()
        {
            Map(nameof(CreateNewPriceAlertMemento.ShowPopup), t => t.ShowPopup, (t, value) => t.ShowPopup = value);
        }
    }
}
