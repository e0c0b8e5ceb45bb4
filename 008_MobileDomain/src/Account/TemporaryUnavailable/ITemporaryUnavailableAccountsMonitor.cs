
/*
 * Declares no members, so a type implements it only to be known by this name.
 */
namespace Mobile.Domain.Account.TemporaryUnavailable;

public interface ITemporaryUnavailableAccountsMonitor
{
}
