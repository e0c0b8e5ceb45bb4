/*
 * Maps each HoldInvestment period to its localized display text from MobileStrings, with one case
 * per listed duration, from day trading up to more than ten years.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class HoldInvestmentExtensions
    {
        public static string ToText(this HoldInvestment holdInvestment)
        {
            switch (holdInvestment)
            {
                case HoldInvestment.Between1To3Years:
                    return MobileStrings.HoldInvestment_Between1To3Years;
                case HoldInvestment.Between3To5Years:
                    return MobileStrings.HoldInvestment_Between3To5Years;
                case HoldInvestment.Between5To10Years:
                    return MobileStrings.HoldInvestment_Between5To10Years;
                case HoldInvestment.ForDayTrading:
                    return MobileStrings.HoldInvestment_ForDayTrading;
                case HoldInvestment.MoreThan10Years:
                    return MobileStrings.HoldInvestment_MoreThan10Years;
                case HoldInvestment.LessThanAYear:
                    return MobileStrings.HoldInvestment_LessThanAYear;
                // Values with no case throw ArgumentOutOfRangeException carrying the offending
                // value, so a new enum member needs a matching case here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(holdInvestment), holdInvestment, null);
            }
        }
    }
}
