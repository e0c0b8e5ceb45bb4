/*
 * Turns an AnnualIncome value into a fixed euro range label. Unlike the other extensions here, the
 * labels are literal strings rather than resource lookups, so they do not change with any resource
 * setting.
 */
using System;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class AnnualIncomeExtensions
    {
        public static string ToLocalizedString(this Enums.AnnualIncome annualIncome)
        {
            switch (annualIncome)
            {
                case Enums.AnnualIncome.Range1:
                    return "<EUR 10 000";
                case Enums.AnnualIncome.Range2:
                    return "EUR 10 001 - 50 000";
                case Enums.AnnualIncome.Range3:
                    return "EUR 50 001 - 100 000";
                case Enums.AnnualIncome.Range4:
                    return "";
                case Enums.AnnualIncome.Range5:
                    return "";
                case Enums.AnnualIncome.Range6:
                    return "";
                case Enums.AnnualIncome.Range7:
                    return ">EUR 100 001";
                default:
                    // Values outside Range1 to Range7 throw rather than fall back to a label.
                    throw new ArgumentOutOfRangeException(nameof(annualIncome), annualIncome, null);
            }
        }
    }
}
