/*
 * Parses copy deep links into copy app back stacks when copying is enabled for the current broker
 * configuration, and returns null otherwise. A link ending in copy or copy/ opens the copy app's
 * main screen, and copy/strategy/<id> opens a strategy. The i and c query parameters add an invite
 * only when both are present. Every failed step yields a completed task with null rather than an
 * exception.
 */
using System.Collections.Specialized;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services.Navigation;
using System.Text.RegularExpressions;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public sealed class CopyDeepLinkParser : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "copy";

    private const string RegexIdToken = "RegexIdToken";
    private const string Strategy = "strategy";

    private const string InviteLinkCodeParameterKey = "c";
    private const string InviteLinkIdParameterKey = "i";

    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly Regex _mainCopyScreenRegex = new("copy\\/?$");
    private readonly Regex _strategyScreenRegex = new("copy/strategy\\/(?<RegexIdToken>\\d*)");

    public CopyDeepLinkParser(IBrokerConfigurationRepository brokerConfigurationRepository)
    {
        _brokerConfigurationRepository = brokerConfigurationRepository;
    }

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection queryParameters,
        IPublicCancellationToken __)
    {
        // The broker check comes first, so with copy disabled even a well-formed strategy link
        // returns null.
        if (!_brokerConfigurationRepository.CurrentBrokerConfiguration.IsCopyEnabled)
        {
            return GetNullTaskResult();
        }

        if (_mainCopyScreenRegex.IsMatch(uri))
        {
            return Task.FromResult(BackStackConfigurationFactory.CopyApp.Create())!;
        }

        return TryToParseStrategy(uri, queryParameters);
    }

    private Task<IBackStackConfiguration?> TryToParseStrategy(
        string uri,
        NameValueCollection queryParameters)
    {
        var strategyScrreenMatch = _strategyScreenRegex.Match(uri);
        if (!strategyScrreenMatch.Success)
        {
            return GetNullTaskResult();
        }

        // The named group is \d* and may be empty, as in copy/strategy/; TryParse then fails and
        // the link resolves to null.
        if (!long.TryParse(strategyScrreenMatch.Groups[RegexIdToken].Value, out var strategyId))
        {
            return GetNullTaskResult();
        }

        // Both invite parameters are required: if either is missing, or i is not a long, the
        // strategy opens without an invite. Example: strategy/15 with i=7 and c=abc gives
        // CreateWithStrategy(15, "abc", 7).
        if (queryParameters[InviteLinkIdParameterKey].IsNullOrEmpty() || queryParameters[InviteLinkCodeParameterKey].IsNullOrEmpty())
        {
            return Task.FromResult(BackStackConfigurationFactory.CopyApp.CreateWithStrategy(strategyId))!;
        }
        if (!long.TryParse(queryParameters[InviteLinkIdParameterKey], out var inviteId))
        {
            return Task.FromResult(BackStackConfigurationFactory.CopyApp.CreateWithStrategy(strategyId))!;
        }

        var inviteCode = queryParameters[InviteLinkCodeParameterKey]!;

        return Task.FromResult(BackStackConfigurationFactory.CopyApp.CreateWithStrategy(strategyId, inviteCode, inviteId))!;
    }

    private static Task<IBackStackConfiguration?> GetNullTaskResult()
    {
        return Task.FromResult<IBackStackConfiguration?>(null);
    }
}
