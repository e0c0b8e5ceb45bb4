/*
 * Four deposit bands valued 0 to 3, in ascending order of amount.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum ExpectedDeposit
    {
        Less10000Euro,
        Between10001To50000Euro,
        Between50001To100000Euro,
        MoreThan100001Euro
    }
}
