/*
 * Chooses which quick-trade settings tab to build from the build configuration. Both concrete tabs
 * come from factory delegates supplied by the container, so every Create call builds a new tab
 * even though this factory is registered as a singleton.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Settings.QuickTrade.Elronex;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    /// <summary>
    /// Creates the quick-trade settings tab of this build: the Elronex variant on Elronex broker
    /// builds, the generic one with its market range editor everywhere else.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IQuickTradeSettingsTabViewModelFactory))]
    public class QuickTradeSettingsTabViewModelFactory : IQuickTradeSettingsTabViewModelFactory
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly Func<ElronexQuickTradeSettingsTabViewModel> _elronexTabViewModelFactory;
        private readonly Func<GenericQuickTradeSettingsTabViewModel> _genericTabViewModelFactory;

        public QuickTradeSettingsTabViewModelFactory(IBuildConfiguration buildConfiguration,
            Func<GenericQuickTradeSettingsTabViewModel> genericTabViewModelFactory,
            Func<ElronexQuickTradeSettingsTabViewModel> elronexTabViewModelFactory)
        {
            _buildConfiguration = buildConfiguration;
            _genericTabViewModelFactory = genericTabViewModelFactory;
            _elronexTabViewModelFactory = elronexTabViewModelFactory;
        }

        public ITabViewModel Create()
        {
            // The flag is read on every call and only the chosen delegate is invoked, so the tab
            // that is not picked is never constructed.
            return _buildConfiguration.IsElronexBroker
                ? _elronexTabViewModelFactory()
                : _genericTabViewModelFactory();
        }
    }
}
