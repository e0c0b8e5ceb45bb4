/*
 * Resolves chat deep links to the chat app's back stack, ignoring the rest of the uri and the
 * query. The multi-app back stack service is resolved lazily, and only when chat is enabled in the
 * build configuration. Otherwise the parser throws InvalidDeepLinkException, which
 * UniversalDeepLinkParser catches, logs and turns into a null result.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Deeplinks;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;

[Export(typeof(IChatDeepLinkParser))]
public class ChatDeepLinkParser : SpecificPrefixDeepLinkParserBase, IChatDeepLinkParser
{
    public const string Prefix = "chat";

    private readonly IBuildConfiguration _buildConfiguration;
    private readonly Lazy<IMultiAppBackStackService> _multiAppBackStackService;

    public ChatDeepLinkParser(
        IBuildConfiguration buildConfiguration,
        Lazy<IMultiAppBackStackService> multiAppBackStackService)
    {
        _buildConfiguration = buildConfiguration;
        _multiAppBackStackService = multiAppBackStackService;
    }

    protected override Task<IBackStackConfiguration?> ParseInternal(
        string uri,
        NameValueCollection _,
        IPublicCancellationToken publicCancellationToken)
    {
        if (_buildConfiguration.ChatEnabled)
        {
            // The null argument and the token are passed straight through, and the returned task
            // is handed back without being awaited here.
            return _multiAppBackStackService.Value.GetBackStack(AppKind.Chat, null, publicCancellationToken);
        }

        throw new InvalidDeepLinkException("Get chat deep link when chat with broker is not enabled");
    }
}
