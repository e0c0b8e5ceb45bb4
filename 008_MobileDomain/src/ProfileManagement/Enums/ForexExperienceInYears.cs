/*
 * Starts at 1, so the default value 0 matches no member.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum ForexExperienceInYears
    {
        Low = 1,
        Normal,
        High,
        VeryHigh
    }
}
