/*
 * Four answers, from AllOfIt = 0 to None = 3.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum RiskLosing
    {
        AllOfIt,
        MostOfIt,
        SomeOfIt,
        None
    }
}
