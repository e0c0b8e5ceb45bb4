/*
 * Builds the sorted, UI-thread list of plugin buttons for one placement and symbol context.
 * Enabled plugins from the repository pass through the caller's filter and are joined with the
 * collection that holds the add button. CreateViewModel turns each joined item into a button view
 * model, and the result is ordered by SortOrder. The list is sorted again whenever the persistence
 * service reports a sorting change. Every intermediate collection and the subscription go into
 * CompositeDisposable, so they are released with this view model.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Joint;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Instrumentation.Collections;
using System;
using System.Reactive.Linq;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public sealed class PluginButtonsControlViewModel : ViewModel, IPluginButtonsControlViewModel
{
	private readonly IPluginElementsCollectionFactory _buttonsCollectionFactory;
	private readonly IPluginButtonViewModelFactory _buttonViewModelFactory;
	private readonly PluginPlacement _pluginPlacement;
	private readonly ISymbolContext _symbolContext;

	public PluginButtonsControlViewModel(
		IRepositoryItemsFilter<IPluginInfo> filter,
		PluginPlacement pluginPlacement,
		ISymbolContext symbolContext,
		IPluginElementsCollectionFactory buttonsCollectionFactory,
		IPluginRepository pluginRepository,
		IPluginButtonViewModelFactory buttonViewModelFactory,
		IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
		IJointRepositoryItemsCollectionFactory jointRepositoryItemsCollectionFactory,
		IViewModelCollectionFactory viewModelCollectionFactory,
		IPluginsPersistenceService pluginsPersistenceService)
	{
		_pluginPlacement = pluginPlacement;
		_symbolContext = symbolContext;
		_buttonsCollectionFactory = buttonsCollectionFactory;
		_buttonViewModelFactory = buttonViewModelFactory;

		// Only enabled plugins that also pass the caller's filter reach the panel.
		var pluginsRepositoryCollection = filteredRepositoryItemsCollectionFactory.CreateUpdatable(pluginRepository.EnabledPlugins, filter).AddTo(CompositeDisposable);

		// The joined items are mixed, IPluginInfo entries plus the add-button items. That is why
		// the element type below is object and why CreateViewModel tests the type.
		var pluginsCollectionWithAddButton = jointRepositoryItemsCollectionFactory.Create([pluginsRepositoryCollection, _buttonsCollectionFactory.CreateAddPluginButtonCollection()]).AddTo(CompositeDisposable);

		// Sorts ascending by SortOrder. For example, plugins with 1 and 3 and the add button at
		// int.MaxValue come out in that order.
		var comparer = new ItemsRelayComparer<IPluginButtonViewModel>((first, second) => first.SortOrder.CompareTo(second.SortOrder));

		var pluginsViewModelCollection = viewModelCollectionFactory.CreateSorted<object, IPluginButtonViewModel>(
			pluginsCollectionWithAddButton,
			CreateViewModel,
			comparer);

		Buttons = pluginsViewModelCollection.AsUIThreadCollection().AddTo(CompositeDisposable);

		// Sort reapplies the comparer to the existing button view models. The new order appears
		// only if their SortOrder values have changed by the time the event fires.
		Observable.FromEvent(h => pluginsPersistenceService.SortingChanged += h, h => pluginsPersistenceService.SortingChanged -= h)
			.Subscribe(_ => pluginsViewModelCollection.Sort()).AddTo(CompositeDisposable);
	}

	public UIThreadCollection<IPluginButtonViewModel> Buttons { get; }

	private IPluginButtonViewModel CreateViewModel(object model)
	{
		// Anything that is not an IPluginInfo is treated as the add-button item. A new kind of
		// element in the joined collection would also become an add button.
		if (model is IPluginInfo pluginInfo)
		{
			return _buttonViewModelFactory.Create(pluginInfo, _symbolContext, _pluginPlacement);
		}

		return _buttonsCollectionFactory.CreateAddPluginButton();
	}
}
