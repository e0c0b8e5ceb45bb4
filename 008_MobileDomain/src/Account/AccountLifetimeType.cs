/*
 * Tells an account with an unlimited lifetime apart from one with a limited lifetime.
 */
namespace Mobile.Domain.Account
{
    public enum AccountLifetimeType
    {
        Unlimited,
        LimitedCreationFree
    }
}
