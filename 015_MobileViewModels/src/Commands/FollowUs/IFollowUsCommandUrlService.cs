/*
 * Supplies the profile URL, as a string, for each supported social network.
 */
namespace Mobile.ViewModels.Commands.FollowUs;

public interface IFollowUsCommandUrlService
{
    string GetFacebookUrl();
    string GetTwitterUrl();
    string GetTelegramUrl();
    string GetLinkedInUrl();
    string GetInstagramUrl();
}
