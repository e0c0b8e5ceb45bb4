/*
 * View model for one asset class's trading mode setting, offering Units and Lots in a picker. The
 * selected option lives in a thread-safe mutable field whose callback writes each new choice back
 * to the asset class settings, so a pick updates those settings directly. SelectValueCommand opens
 * the picker with the asset class name as its title and assigns the result to
 * SelectedTradingOption.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Settings.AssetsSettings
{
	[Export(InstanceKind.Transient, typeof(IAssetClassSettingsViewModel))]
	public class AssetClassSettingsViewModel : ViewModel, IAssetClassSettingsViewModel
	{
		private readonly IThreadSafeField<IListOptionViewModelWithValue<AssetClassTradingMode>> _selectedTriggerMethodField;

		public AssetClassSettingsViewModel(
			IAssetClass assetClass,
			IAssetClassSettings assetClassSettings,
			AssetsSettingsMemento? assetsSettingsMemento,
			ITradingAccountInfoRepository tradingAccountInfoRepository,
			IPickerNavigationCommandFactory pickerNavigationCommandFactory,
			IListOptionViewModelsFactory listOptionViewModelsFactory)
		{
			// When no settings object is passed, one is built from the asset class, the memento
			// and the account repository.
			assetClassSettings ??= new AssetClassSettings(assetClass, assetsSettingsMemento, tradingAccountInfoRepository);
			Name = assetClass.Name;
			AllowedTradingModes = new[]
			{
				listOptionViewModelsFactory.Create(() => MobileStrings.Units, AssetClassTradingMode.Units),
				listOptionViewModelsFactory.Create(() => MobileStrings.LotsInPlural, AssetClassTradingMode.Lots)
			};
			_selectedTriggerMethodField = ThreadSafeFields.CreateMutable(
				this,
				AllowedTradingModes.First(m => m.Value == assetClassSettings.TradingModeWithoutFakeSpreadBetting),
				latestValue => assetClassSettings.TradingModeWithoutFakeSpreadBetting = latestValue.Value);
			SelectValueCommand = pickerNavigationCommandFactory.Create(
				result => SelectedTradingOption = result,
				() => Name,
				() => AllowedTradingModes,
				() => SelectedTradingOption);
		}

		public IReadOnlyCollection<IListOptionViewModelWithValue<AssetClassTradingMode>> AllowedTradingModes { get; }

		public IListOptionViewModelWithValue<AssetClassTradingMode> SelectedTradingOption
		{
			get => _selectedTriggerMethodField.Get();
			set => _selectedTriggerMethodField.Set(value);
		}

		public string Name { get; }

		public IMobileCommand SelectValueCommand { get; set; }

		public override void Dispose()
		{
			_selectedTriggerMethodField.Dispose();
			// Both options were created here, so they are disposed here along with the command.
			AllowedTradingModes.DisposeAll();
			SelectValueCommand.Dispose();
			base.Dispose();
		}
	}
}
