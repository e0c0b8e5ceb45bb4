/*
 * Builds absolute deep links by joining the web URL from the build configuration, a slash and
 * either a relative path or an account query. The host is read once in the constructor, so a later
 * change to the configuration does not reach an existing instance.
 */
using Core.Container;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.Domain.Application.Configuration;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(IDeeplinkCreator), InstanceKind.Global)]
public class DeeplinkCreator : IDeeplinkCreator
{
    private readonly string _deepLinkHost;
    public const string WatchlistsLink = "watchlists";
    public const string PositionsTabLink = "positions";
    public const string TransactionsTabLink = "transactions";
    public const string DepositLink = "deposit";
    public const string AccountParameterKey = "acc";

    public const string PlantParameterKey = "plant";

    public DeeplinkCreator(IBuildConfiguration buildConfiguration)
    {
        // The host is kept as given; a trailing slash on it would produce "//" in every link built
        // below.
        _deepLinkHost = buildConfiguration.CTraderWebUrl;
    }

    public string CreateAbsolute(string relativeLink)
    {
        return _deepLinkHost + "/" + relativeLink;
    }

    public string CreateAbsolute(int accountLogin, string plantId)
    {
        string relativeAccountAbsoluteLink = $"?{AccountParameterKey}={accountLogin}";
        string plantLink = plantId.HasChars() ? "&plant=" + plantId : string.Empty;
        return _deepLinkHost + "/" + relativeAccountAbsoluteLink + plantLink;
    }

    public string CreateAbsolute()
    {
        return _deepLinkHost + "/";
    }
}
