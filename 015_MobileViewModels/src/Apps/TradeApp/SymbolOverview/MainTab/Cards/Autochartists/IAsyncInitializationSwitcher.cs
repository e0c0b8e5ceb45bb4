/*
 * A factory creates disposable switchers that move between autochartist view models
 * asynchronously. Each switcher holds the current and the next value, and it raises events when a
 * switch starts, when it completes and when a value is discarded.
 */
using Mobile.Domain.Async;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists
{
	public interface IAsyncInitializationSwitcherFactory
	{
		IAsyncInitializationSwitcher Create();
	}

	public interface IAsyncInitializationSwitcher :
		IDisposable
	{
		IAutochartistViewModel CurrentValue { get; }
		IAutochartistViewModel NextValue { get; }
		Task SwitchTo(IAutochartistViewModel nextValue);
		event Action<IAutochartistViewModel> Discarded;
		event Action<IAutochartistViewModel> Switched;
		event Action<IAutochartistViewModel> SwitchStarted;
	}
}
