/*
 * Adds a market range editor to the shared quick-trade settings tab. The constructor passes every
 * other dependency to the base class and builds the market range view model from its own factory.
 * On disposal it releases that view model before the base class tears down the rest.
 */
using System;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Parameters;
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    public sealed class GenericQuickTradeSettingsTabViewModel : QuickTradeSettingsTabViewModelBase,
        IGenericQuickTradeSettingsTabViewModel
    {
        public GenericQuickTradeSettingsTabViewModel(IBrokerConfigurationRepository brokerConfigurationRepository,
            IQuickTradeService quickTradeService,
            Func<IQuickTradeMarketRangeViewModel> quickTradeSettingsMarketRangeViewModelFactory,
            Func<IQuickTradeStopLossViewModel> quickTradeSettingsStopLossViewModelFactory,
            Func<IQuickTradeLanmeTorViewModel> quickTradeSettingsLanmeTorViewModelFactory,
            IPersistenceService persistenceService,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory,
            IListOptionViewModelsFactory listOptionViewModelsFactory,
            IValidationAdapterFactory validationAdapterFactory)
            : base(brokerConfigurationRepository,
                quickTradeService,
                quickTradeSettingsStopLossViewModelFactory,
                quickTradeSettingsLanmeTorViewModelFactory,
                persistenceService,
                pickerNavigationCommandFactory,
                listOptionViewModelsFactory,
                validationAdapterFactory)
        {
            // Construction is expected on the main thread, and the assert runs before any child
            // view model is created.
            ThreadAssert.IsMain();

            // This factory is not passed to the base class, so this class alone owns the instance
            // and must dispose it.
            MarketRangeViewModel = quickTradeSettingsMarketRangeViewModelFactory();
        }

        public IQuickTradeMarketRangeViewModel MarketRangeViewModel { get; }

        public override void Dispose()
        {
            MarketRangeViewModel.Dispose();

            base.Dispose();
        }
    }
}
