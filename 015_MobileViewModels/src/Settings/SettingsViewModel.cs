/*
 * Builds the tabbed settings page from tabs supplied by a settings tab provider. Initialization
 * first runs the base page setup, then resolves the lazily injected provider and waits until it is
 * ready. It then copies the provider's kind-to-type map and adds its filtered tabs. After that,
 * each Ready notification from the provider replaces the map and re-applies the tab list, and
 * disposal unsubscribes from the provider and releases it if it was ever created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Settings.Tabs;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings
{
    [Export(InstanceKind.PerDependency, typeof(ISettingsViewModel), typeof(SettingsViewModel))]
    public class SettingsViewModel : TabbedPageViewModel<SettingTabKind>, ISettingsViewModel
    {
        private readonly Lazy<ISettingsTabProvider> _lazySettingsTabProvider;
        /// <summary>
        /// Stays null until InitializeTabs resolves the lazy provider, which is why Dispose checks
        /// it before unsubscribing.
        /// </summary>
        private ISettingsTabProvider _settingsTabProvider;

        /// <summary>
        /// Starts empty and is replaced as a whole with the provider's map rather than changed in
        /// place. The base class reads it through TabKindToViewModelTypeDictionary.
        /// </summary>
        private Dictionary<SettingTabKind, Type> _tabKindToViewModelTypeDictionary = new();

        public SettingsViewModel(
            Lazy<ISettingsTabProvider> lazySettingsTabProvider,
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
            IScreenAnalyticService screenAnalyticService,
            ICurrentCultureService currentCultureService,
            IValidationAdapterFactory validationAdapterFactory)
            : base(
                mainThreadDispatcher,
                privateCancellationTokenFactory,
                fluidOnBoardingRibbonViewModelFactory,
                screenAnalyticService,
                currentCultureService,
                validationAdapterFactory)
        {
            _lazySettingsTabProvider = lazySettingsTabProvider;
        }

        protected override Dictionary<SettingTabKind, Type> TabKindToViewModelTypeDictionary => _tabKindToViewModelTypeDictionary;

        public override string Title => MobileStrings.Settings;

        protected override async Task InitializeAsync(TabbedViewModelInitParameters<SettingTabKind> parameters, IPublicCancellationToken cancellationToken)
        {
            await base.InitializeAsync(parameters, cancellationToken);
            await InitializeTabs(cancellationToken);
        }

        private async Task InitializeTabs(IPublicCancellationToken cancellationToken)
        {
            _settingsTabProvider = _lazySettingsTabProvider.Value;
            // Waiting here means the map and filtered tabs read below come from a completed
            // refresh.
            await _settingsTabProvider.ReadyAsync(cancellationToken);

            // Subscribing only after the first ready state sends this initial load through
            // AddTabs, while later refreshes, such as one after an account switch, go through the
            // handler and SetUpTabs.
            _settingsTabProvider.Ready += OnSettingsTabProviderReady;

            // The map is swapped before the tabs are added, so the base class already sees the
            // matching map when the tabs arrive.
            _tabKindToViewModelTypeDictionary = _settingsTabProvider.TabTypeByKind;
            AddTabs(_settingsTabProvider.FilteredTabViewModels.ToArray());
        }

        private void OnSettingsTabProviderReady()
        {
            _tabKindToViewModelTypeDictionary = _settingsTabProvider.TabTypeByKind;
            SetUpTabs(_settingsTabProvider.FilteredTabViewModels.ToArray());
        }

        public override void Dispose()
        {
            if (_settingsTabProvider != null)
                _settingsTabProvider.Ready -= OnSettingsTabProviderReady;

            _lazySettingsTabProvider.DisposeIfCreated();

            base.Dispose();
        }
    }
}
