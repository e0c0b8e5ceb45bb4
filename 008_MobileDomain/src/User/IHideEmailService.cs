/*
 * Takes an email address and returns the string to display for it.
 */
namespace Mobile.Domain.User
{
    public interface IHideEmailService
    {
        string HideIfNeeded(string email);
    }
}
