/*
 * Maps each RiskLosing value to its localized display text from MobileStrings.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class RiskLosingExtensions
    {
        public static string ToText(this RiskLosing riskLosing)
        {
            switch (riskLosing)
            {
                case RiskLosing.AllOfIt:
                    return MobileStrings.ProfileManagement_AllOfIt;
                case RiskLosing.MostOfIt:
                    return MobileStrings.ProfileManagement_MostOfIt;
                case RiskLosing.None:
                    return MobileStrings.ProfileManagement_None;
                case RiskLosing.SomeOfIt:
                    return MobileStrings.ProfileManagement_SomeOfIt;
                // Any other value throws ArgumentOutOfRangeException instead of returning text.
                default:
                    throw new ArgumentOutOfRangeException(nameof(riskLosing), riskLosing, null);
            }
        }
    }
}
