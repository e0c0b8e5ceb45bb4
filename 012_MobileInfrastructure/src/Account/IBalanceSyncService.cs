
/*
 * Declares no members, so it serves only as a type to register or resolve.
 */
namespace Mobile.Infrastructure.Account
{
    public interface IBalanceSyncService
    {
    }
}
