/*
 * A price alert whose price and condition are replaced together through Update.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

public interface IPriceAlertPrototype : IPriceAlert
{
	void Update(decimal price, ConditionType condition);
}
