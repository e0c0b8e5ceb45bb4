/*
 * Maps each FinancialCommitments value to its localized display text from MobileStrings. Other
 * uses the shared MobileStrings.Other entry rather than a profile-management entry.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class FinancialCommitmentsExtensions
    {
        public static string ToText(this FinancialCommitments financialCommitments)
        {
            switch (financialCommitments)
            {
                case FinancialCommitments.Loan:
                    return MobileStrings.ProfileManagement_Loan;
                case FinancialCommitments.MortgagePayments:
                    return MobileStrings.ProfileManagement_MortgagePayments;
                case FinancialCommitments.NoRegularFinancialCommitments:
                    return MobileStrings.ProfileManagement_NoRegularFinancialCommitments;
                case FinancialCommitments.Other:
                    return MobileStrings.Other;
                case FinancialCommitments.Rent:
                    return MobileStrings.ProfileManagement_Rent;
                default:
                    // A value without a case, such as an integer cast to the enum, throws instead
                    // of returning fallback text, so any new member needs a case here.
                    throw new ArgumentOutOfRangeException(nameof(financialCommitments), financialCommitments, null);
            }
        }
    }
}
