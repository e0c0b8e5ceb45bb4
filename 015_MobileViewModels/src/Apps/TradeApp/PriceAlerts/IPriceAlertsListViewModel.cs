/*
 * Contract for a toolbar screen that lists price alert rows in a UI-thread collection, with a
 * cancel-all command and its visibility, a loading status and an action button.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.ValueSources;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

public interface IPriceAlertsListViewModel : IScreenWithToolbar, IDisposable
{
	UIThreadCollection<IPriceAlertViewModel> Items { get; }

	IMobileCommand CancelAllCommand { get; }
	bool IsCancelAllVisible { get; }
	ILoadingStatusViewModel LoadingStatusViewModel { get; }
	IActionButtonViewModel ActionViewModel { get; }

	/// <summary>
	/// Raised when Count changes.
	/// </summary>
	event Action CountChanged;

	int Count { get; }
	bool IsListEmpty { get; }
}
