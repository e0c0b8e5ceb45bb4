/*
 * NotSpecified is 4, so a default value reads as Never.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum PeriodOfExecution
    {
        Never,
        InTheLastYear,
        InTheLast2Or3Years,
        MoreThan3YearsAgo,
        NotSpecified
    }
}
