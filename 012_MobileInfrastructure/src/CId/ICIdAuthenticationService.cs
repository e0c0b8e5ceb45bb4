/*
 * Declares one parameterless boolean query, IsUserWasLoggedIn.
 */
namespace Mobile.Infrastructure.CId
{
    public interface ICIdAuthenticationService
    {
        bool IsUserWasLoggedIn();
    }
}
