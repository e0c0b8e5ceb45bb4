/*
 * Maps TotalEstimatedNetWorth ranges to display labels. Range1 to Range4 use euro range labels
 * written inline instead of taken from MobileStrings, so they read the same in every language.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class TotalEstimatedNetWorthExtensions
    {
        public static string ToText(this TotalEstimatedNetWorth totalEstimatedNetWorth)
        {
            switch (totalEstimatedNetWorth)
            {
                case TotalEstimatedNetWorth.Range1:
                    return "<EUR 10 000";
                case TotalEstimatedNetWorth.Range2:
                    return "EUR 10 001 - EUR 50 000";
                case TotalEstimatedNetWorth.Range3:
                    return "EUR 50 001 - EUR 100 000";
                case TotalEstimatedNetWorth.Range4:
                    return ">EUR 100 001";
                case TotalEstimatedNetWorth.Range5:
                    return "";
                case TotalEstimatedNetWorth.Range6:
                    return "";
                case TotalEstimatedNetWorth.Range7:
                    return "";
                // Values outside Range1 to Range7 throw ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(nameof(totalEstimatedNetWorth), totalEstimatedNetWorth, null);
            }
        }
    }
}
