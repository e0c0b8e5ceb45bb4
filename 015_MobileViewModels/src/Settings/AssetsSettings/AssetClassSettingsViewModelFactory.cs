/*
 * Creates asset class settings view models. It supplies the services it was constructed with and
 * the writable settings that the settings service returns for the given asset class.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
	[Export(typeof(IAssetClassSettingsViewModelFactory))]
	public class AssetClassSettingsViewModelFactory : IAssetClassSettingsViewModelFactory
	{
		/// <summary>
		/// These dependencies are shared by every view model this factory creates. Only the asset
		/// class and the memento vary per call.
		/// </summary>
		private readonly IAssetClassSettingsService _assetClassSettingsService;
		private readonly IListOptionViewModelsFactory _listOptionViewModelsFactory;
		private readonly IPickerNavigationCommandFactory _pickerNavigationCommandFactory;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

		public AssetClassSettingsViewModelFactory(
			IAssetClassSettingsService assetClassSettingsService,
			ITradingAccountInfoRepository tradingAccountInfoRepository,
			IPickerNavigationCommandFactory pickerNavigationCommandFactory,
			IListOptionViewModelsFactory listOptionViewModelsFactory)
		{
			_assetClassSettingsService = assetClassSettingsService;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_pickerNavigationCommandFactory = pickerNavigationCommandFactory;
			_listOptionViewModelsFactory = listOptionViewModelsFactory;
		}

		/// <summary>
		/// The memento is passed through unchanged. If GetWritableSettings returns null, the view
		/// model builds its own settings from the memento and the account repository.
		/// </summary>
		public IAssetClassSettingsViewModel Create(IAssetClass assetClass, AssetsSettingsMemento? assetsSettingsMemento)
		{
			return new AssetClassSettingsViewModel(
				assetClass,
				_assetClassSettingsService.GetWritableSettings(assetClass),
				assetsSettingsMemento,
				_tradingAccountInfoRepository,
				_pickerNavigationCommandFactory,
				_listOptionViewModelsFactory);
		}
	}
}
