/*
 * Builds a profile URL string from a user's nickname.
 */
namespace Mobile.Infrastructure.Services
{
    public interface IProfileByNicknameUrlProvider
    {
        string GetUrl(string nickname);
    }
}
