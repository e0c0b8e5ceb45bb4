/*
 * A toolbar item that raises change notifications and has a Refresh method that callers invoke to
 * update it.
 */
using Mobile.ViewModels.Base.TabToolbarItems;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
	public interface IShareAlertToolbarItemViewModel : IToolbarItemViewModel, INotifyPropertyChanged
	{
		void Refresh();
	}
}
