/*
 * Maps the two supported condition types to a comparison symbol or a localized phrase, used to
 * show a price alert's condition. Any other value, such as an undefined cast, throws
 * ArgumentOutOfRangeException with the value's text as parameter name. A new ConditionType member
 * needs a case in both switches.
 */
using System;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.CId.EmailAlerts.PriceAlerts
{
    public static class ConditionTypeExtensions
    {
        /// <summary>
        /// GreaterOrEqual gives '≥' and LessOrEqual gives '≤'.
        /// </summary>
        public static char ToChar(this ConditionType conditionType)
        {
            return conditionType switch
            {
                ConditionType.GreaterOrEqual => '≥',
                ConditionType.LessOrEqual => '≤',
                _ => throw new ArgumentOutOfRangeException($"{conditionType}", innerException: null)
            };
        }

        public static string ToLocalizationString(this ConditionType conditionType)
        {
            return conditionType switch
            {
                ConditionType.GreaterOrEqual => MobileStrings.HigherThanOrEqualTo,
                ConditionType.LessOrEqual => MobileStrings.LowerThanOrEqualTo,
                _ => throw new ArgumentOutOfRangeException($"{conditionType}", innerException: null)
            };
        }
    }
}
