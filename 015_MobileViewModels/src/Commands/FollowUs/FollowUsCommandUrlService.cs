/*
 * Supplies the fixed public page addresses that the follow-us commands open. Each getter returns
 * its own compile-time constant, so the values cannot change at runtime, and no lookup or
 * formatting takes place.
 */
using Core.Container;

namespace Mobile.ViewModels.Commands.FollowUs;

[Export(InstanceKind.SingleInstancePerTopLevelResolve, typeof(IFollowUsCommandUrlService))]
public class FollowUsCommandUrlService : IFollowUsCommandUrlService
{
    /// <summary>
    /// Kept as private constants, so the getters below are the only way other types read them.
    /// </summary>
    private const string FACEBOOK_URL = "https://m.facebook.com/exampleplatform";
    private const string TWITTER_URL = "https://twitter.com/ExamplePlatform";
    private const string TELEGRAM_URL = "https://t.me/ExamplePlatform_Official";
    private const string LINKEDIN_URL = "https://www.linkedin.com/company/exampleplatform";
    private const string INSTAGRAM_URL = "https://www.instagram.com/exampleplatform.official/";


    public string GetFacebookUrl()
    {
        return FACEBOOK_URL;
    }

    public string GetTwitterUrl()
    {
        return TWITTER_URL;
    }

    public string GetTelegramUrl()
    {
        return TELEGRAM_URL;
    }

    public string GetLinkedInUrl()
    {
        return LINKEDIN_URL;
    }

    public string GetInstagramUrl()
    {
        return INSTAGRAM_URL;
    }
}
