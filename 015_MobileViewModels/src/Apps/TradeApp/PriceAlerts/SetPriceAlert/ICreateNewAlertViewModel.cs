/*
 * The new-alert screen: a navigable wrapper that exposes the form view model and a loading flag.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
	/// <summary>
	/// Where the new-alert screen was opened from; the content factory receives it as an argument.
	/// </summary>
	public enum CreateNewAlertViewNavigationSource
	{
		MainMenu,
		MainPriceAlertTab,
		SymbolPriceAlertTab
	}

	public interface ICreateNewAlertViewModel : INavigatableViewModel
	{
		ICreateNewAlertContentViewModel ContentViewModel { get; }

		bool IsLoading { get; }
	}
}
