/*
 * Turns algo deep links into algo app back stacks: a bare algo link opens the app with default
 * parameters, and algo/<digits> opens it with a parsed algo id. The main-screen pattern is checked
 * first, so algo/ and algo?x=1 never reach the id branch. Anything matching neither pattern
 * returns null.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

public sealed class AlgoDeepLinkParser : SpecificPrefixDeepLinkParserBase
{
    public const string Prefix = "algo";

    private readonly Regex _algoIdScreenRegex = new("algo/(\\d*)");
    private readonly Regex _mainScreenRegex = new("algo(\\/|(\\?.*))?$");

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection queryParameters,
        IPublicCancellationToken publicCancellationToken)
    {
        if (_mainScreenRegex.IsMatch(uri))
        {
            return CreateBackStackForMainDeeplink();
        }

        if (_algoIdScreenRegex.IsMatch(uri))
        {
            return CreateBackStackForAlgoIdDeeplink(uri);
        }

        return Task.FromResult<IBackStackConfiguration?>(null);
    }

    private Task<IBackStackConfiguration?> CreateBackStackForAlgoIdDeeplink(string uri)
    {
        // In .NET the first entry of a group collection is the whole match, so filtering out Match
        // leaves the first capture group. That group is \d* and may be empty: algo/abc yields an
        // empty string, TryParse fails and the id is null, while algo/42 yields 42.
        var algoId = _algoIdScreenRegex
            .Match(uri)
            .Groups.Where<Group>(a => a is not Match)
            .First()
            .Value;

        return Task.FromResult(
            BackStackConfigurationFactory.AlgoApp.Create(
                new AlgoAppViewModelParameters(long.TryParse(algoId, out var parsedAlgoId)
                    ? parsedAlgoId
                    : null)));
    }

    private Task<IBackStackConfiguration?> CreateBackStackForMainDeeplink()
    {
        return Task.FromResult(
            BackStackConfigurationFactory.AlgoApp.Create(new AlgoAppViewModelParameters()));
    }
}
