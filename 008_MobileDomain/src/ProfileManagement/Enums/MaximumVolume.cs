/*
 * Values follow declaration order, not amount: Euro30K is 1 and Euro13K is 2.
 */
namespace Mobile.Domain.ProfileManagement.Enums
{
    public enum MaximumVolume
    {
        Euro10K,
        Euro30K,
        Euro13K
    }
}
