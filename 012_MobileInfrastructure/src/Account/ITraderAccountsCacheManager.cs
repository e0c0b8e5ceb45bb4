
/*
 * Declares no members, so it serves only as a type for registration and resolution.
 */
namespace Mobile.Infrastructure.Account;

public interface ITraderAccountsCacheManager
{
}
