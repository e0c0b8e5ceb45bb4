/*
 * Both is 1 | 2 = 3. Other is 5, whose low bit matches WorkedInAFinancialInstitution.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum FinancialExperienceDetails
    {
        WorkedInAFinancialInstitution = 1 << 0,
        RelevantQualification = 1 << 1,
        Both = WorkedInAFinancialInstitution | RelevantQualification,
        Other = 5
    }
}
