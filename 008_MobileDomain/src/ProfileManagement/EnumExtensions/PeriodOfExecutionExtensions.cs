/*
 * Maps each PeriodOfExecution value to its localized display text from MobileStrings, from Never
 * to more than three years ago.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class PeriodOfExecutionExtensions
    {
        public static string ToText(this PeriodOfExecution periodOfExecution)
        {
            switch (periodOfExecution)
            {
                case PeriodOfExecution.Never:
                    return MobileStrings.ProfileManagement_Never;
                case PeriodOfExecution.InTheLast2Or3Years:
                    return MobileStrings.ProfileManagement_InTheLast2Or3Years;
                case PeriodOfExecution.InTheLastYear:
                    return MobileStrings.ProfileManagement_InTheLastYear;
                case PeriodOfExecution.MoreThan3YearsAgo:
                    return MobileStrings.ProfileManagement_MoreThan3YearsAgo;
                // Values with no case throw ArgumentOutOfRangeException, so adding an enum member
                // requires a case here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(periodOfExecution), periodOfExecution, null);
            }
        }
    }
}
