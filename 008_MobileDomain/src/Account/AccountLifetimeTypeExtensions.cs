/*
 * Tells whether a nullable account lifetime type is the free limited-creation kind; a null value
 * compares unequal and yields false.
 */
namespace Mobile.Domain.Account
{
    public static class AccountLifetimeTypeExtensions
    {
        public static bool IsFree(this AccountLifetimeType? lifetimeType)
        {
            return lifetimeType == AccountLifetimeType.LimitedCreationFree;
        }
    }
}
