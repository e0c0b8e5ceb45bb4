/*
 * Maps each plant status to localized strings, with one method for each place the text is used: a
 * short title, a title with description, a notification title and a description. Each method
 * handles the same five statuses. Each throws ArgumentOutOfRangeException for any other value.
 */
using System;
using Mobile.LocalizedStrings;
using Mobile.Domain.Copy.PlantStatuses;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.PlantStatuses
{
    public static class PlantStatusExtensions
    {
        /// <summary>
        /// Used by BrokerViewModel for its status title.
        /// </summary>
        public static string ToPlantStatusTitle(this PlantStatus plantStatus)
        {
            switch (plantStatus)
            {
                case PlantStatus.Full:
                    return MobileStrings.Copy_FullMember;
                case PlantStatus.Demo:
                    return MobileStrings.Copy_DemoMember;
                case PlantStatus.Isolated:
                    return MobileStrings.Copy_IsolatedMember;
                case PlantStatus.Guest:
                    return MobileStrings.Copy_GuestMember;
                case PlantStatus.Inactive:
                    // Inactive has no title, so callers get null; the notification title and
                    // description methods below do return text for Inactive.
                    return null;
                default:
                    // An enum value outside the five declared cases, such as one cast from an
                    // arbitrary integer, ends up here.
                    throw new ArgumentOutOfRangeException(nameof(plantStatus));
            }
        }

        public static string ToPlantStatusTitleWithDescription(this PlantStatus plantStatus)
        {
            switch (plantStatus)
            {
                case PlantStatus.Full:
                    return MobileStrings.Copy_FullMemberBrokerWithDescription;
                case PlantStatus.Demo:
                    return MobileStrings.Copy_DemoMemberBrokerWithDescription;
                case PlantStatus.Isolated:
                    return MobileStrings.Copy_IsolatedMemberBrokerWithDescription;
                case PlantStatus.Guest:
                    return MobileStrings.Copy_GuestBrokerWithDescription;
                case PlantStatus.Inactive:
                    // Null for Inactive, matching ToPlantStatusTitle.
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(plantStatus));
            }
        }

        /// <summary>
        /// Used by PlantStatusTooltipNotification as its caption; unlike the two title methods, it
        /// returns text for every handled status, Inactive included.
        /// </summary>
        public static string ToPlantStatusNotificationTitle(this PlantStatus plantStatus)
        {
            switch (plantStatus)
            {
                case PlantStatus.Full:
                    return MobileStrings.Copy_FullMemberBroker;
                case PlantStatus.Demo:
                    return MobileStrings.Copy_DemoMemberBroker;
                case PlantStatus.Isolated:
                    return MobileStrings.Copy_IsolatedMemberBroker;
                case PlantStatus.Guest:
                    return MobileStrings.Copy_GuestBroker;
                case PlantStatus.Inactive:
                    return MobileStrings.Copy_BrokerServiceIsInactive;
                default:
                    throw new ArgumentOutOfRangeException(nameof(plantStatus));
            }
        }

        /// <summary>
        /// Used by PlantStatusTooltipNotification as its body text; each handled status, Inactive
        /// included, returns a string.
        /// </summary>
        public static string ToPlantStatusDescription(this PlantStatus plantStatus)
        {
            switch (plantStatus)
            {
                case PlantStatus.Full:
                    return MobileStrings.Copy_YouCanFollowAnyLiveOrDemoStrategy;
                case PlantStatus.Demo:
                    return MobileStrings.Copy_YouCanCopyOnlyFreeStrategies;
                case PlantStatus.Isolated:
                    return MobileStrings.Copy_YouCanCopyOnlyStrategyProvidersOfTheParticularBrokerOfThisAccount;
                case PlantStatus.Guest:
                    return MobileStrings.Copy_YouCannotCopyAnyStrategies;
                case PlantStatus.Inactive:
                    return MobileStrings.Copy_PleaseContactYourBrokerForMoreInfo;
                default:
                    throw new ArgumentOutOfRangeException(nameof(plantStatus));
            }
        }
    }
}
