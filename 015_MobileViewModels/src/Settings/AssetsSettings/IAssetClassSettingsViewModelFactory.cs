/*
 * Builds one asset class settings view model, taking an optional saved assets settings memento.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
	public interface IAssetClassSettingsViewModelFactory
	{
		IAssetClassSettingsViewModel Create(IAssetClass assetClass, AssetsSettingsMemento? assetsSettingsMemento);
	}
}
