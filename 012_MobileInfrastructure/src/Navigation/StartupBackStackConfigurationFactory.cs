/*
 * Turns the link the app was started with into its first navigation back stack. CreateAsync shows
 * the link to the referral handler and then to the account handler. It returns the initial back
 * stack when the link is null or empty, or when the account is not found. ParseAsync then tries
 * the parsers in a fixed order and returns the first match: universal deep links, algo file URIs,
 * shared chat attachments when chat is enabled, and platform invites. A link that none of them
 * recognises gets an empty back stack, which differs from the initial one holding a single
 * app-type item.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Algo;
using Mobile.Domain.Application.Configuration;
using Mobile.Infrastructure.Algo;
using Mobile.Infrastructure.Bootstrapper;
using Mobile.Infrastructure.Chat.Attachments;
using Mobile.Infrastructure.DeepLinks;
using Mobile.Infrastructure.DeepLinks.UniversalDeepLinkParser;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Navigation
{
    [Export(InstanceKind.Singleton, typeof(IStartupBackStackConfigurationFactory))]
    public class StartupBackStackConfigurationFactory: IStartupBackStackConfigurationFactory
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("StartupBackStackConfigurationFactory");
        private readonly IAlgoFileUriParser _algoFileUriParser;
        private readonly IAlgoAppEnabilityProvider _automateAppEnabilityProvider;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IUniversalDeepLinkParser _deepLinkParser;
        private readonly IInitialAppTypeProvider _initialAppTypeProvider;
        private readonly IInvitePlatformDeepLinkHandler _invitePlatformDeepLinkHandler;
        private readonly IReferralDeeplinkHandler _referralDeeplinkHandler;
        private readonly ISharedAttachmentUriParser _sharedAttachmentUriParser;
        private readonly IStartupDeeplinkAccountHandler _startupDeeplinkAccountHandler;

        public StartupBackStackConfigurationFactory(IUniversalDeepLinkParser deepLinkParser, IInitialAppTypeProvider initialAppTypeProvider,
            IReferralDeeplinkHandler referralDeeplinkHandler, ISharedAttachmentUriParser sharedAttachmentUriParser,
            IStartupDeeplinkAccountHandler startupDeeplinkAccountHandler, IInvitePlatformDeepLinkHandler invitePlatformDeepLinkHandler,
            IAlgoFileUriParser algoFileUriParser, IBuildConfiguration buildConfiguration, IAlgoAppEnabilityProvider automateAppEnabilityProvider)
        {
            _deepLinkParser = deepLinkParser;
            _initialAppTypeProvider = initialAppTypeProvider;
            _referralDeeplinkHandler = referralDeeplinkHandler;
            _sharedAttachmentUriParser = sharedAttachmentUriParser;
            _startupDeeplinkAccountHandler = startupDeeplinkAccountHandler;
            _invitePlatformDeepLinkHandler = invitePlatformDeepLinkHandler;
            _algoFileUriParser = algoFileUriParser;
            _buildConfiguration = buildConfiguration;
            _automateAppEnabilityProvider = automateAppEnabilityProvider;
        }

        /// <summary>
        /// The cancellation token goes to the account handler and to every parser except the
        /// shared-attachment one, which takes only the link.
        /// </summary>
        public async Task<IBackStackConfiguration?> CreateAsync(string? link, IPublicCancellationToken cancellationToken)
        {
            if (link.IsNullOrEmpty())
            {
                _logger.Info("Link is null, return initial backstack");
                return CreateInitialBackStack();
            }
            // The link was already checked above, so this only narrows the nullable type for the
            // calls below.
            link = link.NotNull();
            // The referral handler runs before the account check, so it sees the link even when
            // the account is later not found.
            _referralDeeplinkHandler.Handle(link);
            try
            {
                await _startupDeeplinkAccountHandler.HandleAsync(link, cancellationToken);
            }
            catch(AccountNotFoundStartupException)
            {
                _logger.Info("Account not found, return initial backstack");
                // Only AccountNotFoundStartupException is caught here; any other failure from the
                // account handler reaches the caller of CreateAsync.
                return CreateInitialBackStack();
            }
            var result = await ParseAsync(link, cancellationToken);
            return result ?? CreateInitialBackStack();
        }
        
        public IBackStackConfiguration CreateInitialBackStack()
        {
            // This builds a one-item stack from whatever app type the provider reports when the
            // method is called.
            return new BackStackConfiguration(new[] { new BackStackConfigurationItem(_initialAppTypeProvider.AppType) });
        }
        private async Task<IBackStackConfiguration?> ParseAsync(string link, IPublicCancellationToken cancellationToken)
        {
            if (await _deepLinkParser.ParseAsync(link, cancellationToken) is { } deepLinkResult)
            {
                return deepLinkResult;
            }
            // The parser reports whether it recognised the link separately from its result. A
            // recognised algo file link with no usable result still ends the search, yielding an
            // empty back stack without trying the later parsers.
            var (isAlgoFileUri, result) = await _algoFileUriParser.TryParseAsync(link, cancellationToken);
            if (isAlgoFileUri)
            {
                return result ?? CreateEmptyBackStack();
            }

            // ChatEnabled is checked first, so when chat is disabled the attachment parser is
            // never called.
            if (_buildConfiguration.ChatEnabled && await _sharedAttachmentUriParser.ParseAsync(link) is { } shareAttachmentResultBackStack)
            {
                return shareAttachmentResultBackStack;
            }

            if (await _invitePlatformDeepLinkHandler.HandleAsync(link, cancellationToken) is { } invitePlatformResult)
            {
                return invitePlatformResult;
            }

            return CreateEmptyBackStack();
        }

        /// <summary>
        /// This is returned when a link is recognised as an algo file but has no result, or when no
        /// parser matches it.
        /// </summary>
        private IBackStackConfiguration CreateEmptyBackStack()
        {
            return new BackStackConfiguration(System.Array.Empty<BackStackConfigurationItem>());
        }
    }
}
