/*
 * Starts at 1, from Speculative = 1 to Investment = 5, so 0 is unnamed.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum Objective
    {
        Speculative = 1,
        Hedging,
        RiskManagement,
        Diversification,
        Investment
    }
}
