/*
 * Maps each ExpectedDeposit bucket to a MobileStrings text entry, and is called as an extension
 * method on the enum.
 */
using System;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class ExpectedDepositExtensions
    {
        public static string ToText(this Enums.ExpectedDeposit expectedDeposit)
        {
            // There is one case per bucket, ordered from the lowest to the highest amount.
            switch (expectedDeposit)
            {
                case Enums.ExpectedDeposit.Less10000Euro:
                    return MobileStrings.ProfileManagement_Less10000Euro;
                case Enums.ExpectedDeposit.Between10001To50000Euro:
                    return MobileStrings.ProfileManagement_Between10001And50000Euro;
                case Enums.ExpectedDeposit.Between50001To100000Euro:
                    return MobileStrings.ProfileManagement_Between50000And100000Euro;
                case Enums.ExpectedDeposit.MoreThan100001Euro:
                    return MobileStrings.ProfileManagement_More100001Euro;
                default:
                    // Only the four named buckets have text; any other value, including an integer
                    // cast to the enum, raises ArgumentOutOfRangeException carrying the offending
                    // value.
                    throw new ArgumentOutOfRangeException(nameof(expectedDeposit), expectedDeposit, null);
            }
        }
    }
}
