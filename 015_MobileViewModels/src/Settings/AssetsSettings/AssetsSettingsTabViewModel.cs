/*
 * Settings tab that lists one settings view model per asset class. Asset classes from the
 * repository pass through a filter object. A view model collection then maps each remaining class
 * to a view model created with the shared memento. The result is exposed as a UI-thread collection
 * for binding.
 */
using System;
using Core.Container;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
	[Export(InstanceKind.Transient, typeof(IAssetsSettingsTabViewModel))]
	public sealed class AssetsSettingsTabViewModel : TabViewModel, IAssetsSettingsTabViewModel
	{
		private readonly IFilteredRepositoryItemsCollection<IAssetClass> _filteredAssets;
		private readonly IAssetClassForSettingsTabFilter _assetClassForSettingsTabRelayFilter;

		public AssetsSettingsTabViewModel(
			IAssetClassSettingsViewModelFactory assetClassSettingsViewModelFactory,
			AssetsSettingsMemento? assetsSettingsMemento,
			IViewModelCollectionFactory viewModelCollectionFactory,
			IAssetClassRepository assetClassRepository,
			IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
			Func<IAssetClassForSettingsTabFilter> assetClassForSettingsTabRelayFilterFactory)
		{
			// The filter comes from a factory, so this tab owns it and disposes it last, after the
			// collections that use it.
			_assetClassForSettingsTabRelayFilter = assetClassForSettingsTabRelayFilterFactory();
			_filteredAssets = filteredRepositoryItemsCollectionFactory.Create(
				assetClassRepository.AssetClasses,
				_assetClassForSettingsTabRelayFilter);
			// The third argument treats a view model as matching an asset class when their names
			// are equal.
			var assetsCollection = viewModelCollectionFactory.Create<IAssetClass, IAssetClassSettingsViewModel>(
				_filteredAssets,
				assetClass => assetClassSettingsViewModelFactory.Create(assetClass, assetsSettingsMemento),
				(assetClass, viewModel) => viewModel.Name == assetClass.Name);
			Assets = assetsCollection.AsUIThreadCollection();
		}

		public UIThreadCollection<IAssetClassSettingsViewModel> Assets { get; }

		public override string AnalyticScreenId => "AssetsSettings";

		public override string Title => MobileStrings.Assets;

		public override void Dispose()
		{
			// The filtered source is released before the UI collection, and the filter after both.
			_filteredAssets.Dispose();
			Assets?.Dispose();
			_assetClassForSettingsTabRelayFilter.Dispose();
			base.Dispose();
		}
	}
}
