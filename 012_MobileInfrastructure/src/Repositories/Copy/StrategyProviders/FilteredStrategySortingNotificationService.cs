/*
 * Shows an information popup telling the user which order the strategy provider list was sorted
 * in. The sorting type is read from the current filter settings when the method is called. It is
 * mapped to a localized title and text, turned into a popup by the factory and handed to the popup
 * service.
 */
using System;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.Filter;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;
using Core.Container;

namespace Mobile.Infrastructure.Repositories.Copy.StrategyProviders
{
    [Export(typeof(IFilteredStrategySortingNotificationService))]
    public class FilteredStrategySortingNotificationService :
        IFilteredStrategySortingNotificationService
    {
        private readonly IPopupNotificationService _popupNotificationService;
        private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;
        private readonly IStrategyProvidersFilterSettingsStorage _strategyProvidersFilterSettingsStorage;

        public FilteredStrategySortingNotificationService(
            IStrategyProvidersFilterSettingsStorage strategyProvidersFilterSettingsStorage,
            IPopupNotificationService popupNotificationService,
            ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory)
        {
            _strategyProvidersFilterSettingsStorage = strategyProvidersFilterSettingsStorage;
            _popupNotificationService = popupNotificationService;
            _singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;
        }

        public void ShowNotification()
        {
            // Read on each call rather than stored, so the popup reflects the sorting in effect at
            // the moment it is shown.
            var sortingType = _strategyProvidersFilterSettingsStorage.CurrentSettings.SortingType;

            string notificationTitle;
            string notificationText;
            // Only four sorting types have texts. Any other value throws
            // ArgumentOutOfRangeException before a popup is created, so a new sorting type needs
            // its own case here.
            switch (sortingType)
            {
                case StrategyProvidersSortingType.RoiDescending:
                    notificationTitle = MobileStrings.SortedByROITitle;
                    notificationText = MobileStrings.SortedByROIText;
                    break;
                case StrategyProvidersSortingType.InvestorsCountDescending:
                    notificationTitle = MobileStrings.SortedByInvestorsTitle;
                    notificationText = MobileStrings.StrategiesHaveBeenSortedByNumberOfInvestorsIn_Descending_Order;
                    break;
                case StrategyProvidersSortingType.TotalInvestorFundsDescending:
                    notificationTitle = MobileStrings.SortedByInvestorFundsTitle;
                    notificationText = MobileStrings.StrategiesHaveBeenSortedByAmountOfInvestorFundsIn_Descending_Order;
                    break;
                case StrategyProvidersSortingType.RankDescending:
                    notificationTitle = MobileStrings.SortedByRankTitle;
                    notificationText = MobileStrings.SortedByRankText;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The factory only builds the information popup; nothing appears until it is passed to
            // the popup service on the next line.
            var popupNotification = _singleStatePopupNotificationFactory.CreateInformation(notificationTitle, notificationText);
            _popupNotificationService.ShowNotification(popupNotification);
        }
    }
}
