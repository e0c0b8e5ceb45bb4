/*
 * NotSpecified is 4, so a default value reads as YesFromRelevantRole.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum RelevantEducation
    {
        YesFromRelevantRole,
        YesIHaveRelevantProfessionalQualification,
        YesAsPerBothOptionsAbove,
        No,
        NotSpecified
    }
}
