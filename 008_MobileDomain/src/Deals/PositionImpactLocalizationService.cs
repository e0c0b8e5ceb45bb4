/*
 * Turns a nullable position impact into a localized label and is registered as one shared instance
 * for the interface.
 */
using System;
using Core.Container;

namespace Mobile.Domain.Deals
{
    using LocalizedStrings = Mobile.LocalizedStrings.MobileStrings;

    [Export(InstanceKind.Singleton, typeof(IPositionImpactLocalizationService))]
    public class PositionImpactLocalizationService : IPositionImpactLocalizationService
    {
        /// <summary>
        /// Interface calls forward to the static method, so both paths return the same text.
        /// </summary>
        string IPositionImpactLocalizationService.Localize(PositionImpact? positionImpact)
        {
            return Localize(positionImpact);
        }

        public static string Localize(PositionImpact? positionImpact)
        {
            // Null maps to the NA string, while an enum value outside Opening and Closing throws
            // ArgumentOutOfRangeException.
            if (positionImpact.HasValue)
            {
                switch (positionImpact.Value)
                {
                    case PositionImpact.Opening:
                        return LocalizedStrings.Opening;
                    case PositionImpact.Closing:
                        return LocalizedStrings.Closing;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(positionImpact), positionImpact, null);
                }
            }

            return LocalizedStrings.NA;
        }
    }
}
