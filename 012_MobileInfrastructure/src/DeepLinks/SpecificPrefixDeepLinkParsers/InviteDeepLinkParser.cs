/*
 * Recognizes two invite deep links and builds the invite app back stack for them synchronously,
 * wrapping the result in a completed task; the cancellation token and query parameters are not
 * used. The main link opens the app with default parameters, the invited traders link asks for
 * that tab, and anything else yields null.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Apps.Invite.InviteTabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public class InviteDeepLinkParser : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "invite";

    public const string InvitedTraders = "invited_traders";

    private readonly Regex _invitedTradersTabDeepLinkRegex = new Regex($"{Prefix}/{InvitedTraders}/?$");
    private readonly Regex _mainDeepLinkRegex = new Regex($"{Prefix}/?$"); // deep link for the main Invite App tab

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection potentialQueryParameters,
        IPublicCancellationToken __)
    {
        // For invite/invited_traders the main regex fails, because the text does not end in invite
        // or invite/, so the invited traders check runs and matches.
        IBackStackConfiguration? backStackConfiguration =
            TryParseMainDeepLink(uri)
            ?? TryParseInvitedTradersDeepLink(uri);

        return Task.FromResult(backStackConfiguration);
    }

    private IBackStackConfiguration? TryParseMainDeepLink(string uri)
    {
        bool isMainDeepLink = _mainDeepLinkRegex.IsMatch(uri);
        if (!isMainDeepLink)
        {
            return null;
        }

        return BackStackConfigurationFactory.InviteApp.Create(new InviteAppViewModelParameters());
    }

    private IBackStackConfiguration? TryParseInvitedTradersDeepLink(string uri)
    {
        bool isMatch = _invitedTradersTabDeepLinkRegex.IsMatch(uri);
        if (!isMatch)
        {
            return null;
        }

        InviteAppViewModelParameters parameters = new()
        {
            DesiredTabKind = InviteTabs.InvitedTraders
        };

        return BackStackConfigurationFactory.InviteApp.Create(parameters);
    }
}
