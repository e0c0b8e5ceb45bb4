/*
 * Low is 0, Normal is 1 and High is 2, so it starts at zero, unlike ForexExperienceInYears.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum StocksExperienceInYears
    {
        Low, Normal, High
    }
}
