/*
 * Maps each AmountOfTrades value to its display text from the MobileStrings resource class, and is
 * called as an extension method on the enum.
 */
using System;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class AmountOfTradesExtensions
    {
        public static string ToText(this Enums.AmountOfTrades amountOfTrades)
        {
            switch (amountOfTrades)
            {
                case Enums.AmountOfTrades.MoreThan40Times:
                    return MobileStrings.AmountOfTrades_MoreThan40Times;
                case Enums.AmountOfTrades.From20To30Times:
                    return MobileStrings.ProfileManagement_20To30Times;
                case Enums.AmountOfTrades.UpTo20Times:
                    return MobileStrings.AmountOfTrades_UpTo20Times;
                case Enums.AmountOfTrades.Never:
                    return MobileStrings.ProfileManagement_Never;
                default:
                    // Any value outside the four handled cases, such as an unnamed integer cast to
                    // the enum, throws instead of returning text.
                    throw new ArgumentOutOfRangeException(nameof(amountOfTrades), amountOfTrades, null);
            }
        }
    }
}
