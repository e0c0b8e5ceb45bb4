/*
 * Picks the view model type shown at startup: always TradeAppViewModel without a bottom menu,
 * otherwise the type mapped from the app kind reported by the last-shown persistence service.
 */
using System;
using Core.Container;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Apps;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(IInitialAppTypeProvider))]
public class InitialAppTypeProvider : IInitialAppTypeProvider
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly ILastShownAppPersistenceService _lastShownAppPersistenceService;

    public InitialAppTypeProvider(IBrokerConfigurationRepository brokerConfigurationRepository, ILastShownAppPersistenceService lastShownAppPersistenceService)
    {
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _lastShownAppPersistenceService = lastShownAppPersistenceService;
    }

    public Type AppType
    {
        get
        {
            // The bottom-menu flag is read on each get, so the answer follows the current broker
            // configuration.
            if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsBottomMenuEnabled)
            {
                return typeof(TradeAppViewModel);
            }

            return _lastShownAppPersistenceService.AppKind.ToViewModelType();
        }
    }
}
