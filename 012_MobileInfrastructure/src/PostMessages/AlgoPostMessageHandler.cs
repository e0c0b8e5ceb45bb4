/*
 * Turns postMessages from the algo web page into native app actions. The message type is parsed
 * first, and the switch picks one private action for it. The share and open-profile actions parse
 * the same raw string a second time to pull out their own field: the algorithm id or the nickname.
 * When a parse fails, the message is logged at Info level and dropped. A type that parses but has
 * no case here is reported as a DevError. The class keeps no state of its own apart from the
 * injected services.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Infrastructure.Services;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Services.Browser;

namespace Mobile.Infrastructure.PostMessages;

[Export(typeof(IAlgoPostMessageHandler))]
public class AlgoPostMessageHandler:IAlgoPostMessageHandler
{
    private readonly IBrowserService _browserService;
    private readonly IOpenLiveAccountPageService _openLiveAccountPageService;
    private readonly IPostMessageParser _postMessageParser;
    private readonly IProfileByNicknameUrlProvider _profileByNicknameUrlProvider;
    private readonly IAlgoShareLinkService _shareLinkService;

    private readonly ILogger _logger = LoggerFactory.GetClassLogger("AlgoPostMessageHandler");

    public AlgoPostMessageHandler(IPostMessageParser postMessageParser,
        IAlgoShareLinkService shareLinkService,
        IBrowserService browserService,
        IProfileByNicknameUrlProvider profileByNicknameUrlProvider,
        IOpenLiveAccountPageService openLiveAccountPageService)
    {
        _postMessageParser = postMessageParser;
        _shareLinkService = shareLinkService;
        _browserService = browserService;
        _profileByNicknameUrlProvider = profileByNicknameUrlProvider;
        _openLiveAccountPageService = openLiveAccountPageService;
    }

    public void ParseAndExecuteAction(string message)
    {
        // The raw message is kept and passed on to the branch methods, so the parser has to handle
        // the same string being parsed more than once.
        if (!_postMessageParser.TryParseMessageType(message, out var messageType))
        {
            _logger.Info($"Failed to parse algo postMessage: {message}");
            return;
        }

        switch (messageType)
        {
            case PostMessageType.AlgoShare:
                ParseAndExecuteShareAction(message);
                break;
            case PostMessageType.AlgoHelp:
                ExecuteInviteHelpAction();
                break;
            case PostMessageType.AlgoOpenProfile:
                ParseAndExecuteOpenProfileAction(message);
                break;
            case PostMessageType.AlgoCreateLiveAccount:
                ExecuteCreateLiveAccountAction();
                break;
            // This catches PostMessageType values that the parser knows but this handler does not
            // serve, such as invite or chart messages.
            default:
                _logger.DevError($"Unknown algo postMessage type: {messageType}");
                break;
        }
    }

    private void ParseAndExecuteShareAction(string message)
    {
        if (!_postMessageParser.TryParseAlgorithmId(message, out var algoId))
        {
            _logger.Info($"Failed to parse algo postMessage: {message}");
            return;
        }

        _shareLinkService.Share(algoId);
    }

    private void ExecuteInviteHelpAction()
    {
        // Opens a fixed help page in the in-app browser, using the localized HelpCenter string as
        // its title. Nothing is read from the message.
        _browserService.OpenBrowser("https://help.tradingapp.example/invite/invite-link/?hideNavigation=true&hideSearch=true", MobileStrings.HelpCenter);
    }

    private void ParseAndExecuteOpenProfileAction(string message)
    {
        if (!_postMessageParser.TryParseNickname(message, out var userNickname))
        {
            _logger.Info($"Failed to parse algo postMessage: {message}");
            return;
        }

        // The provider builds the profile URL from the nickname, and MobileStrings.Profile is used
        // as the browser title.
        var url = _profileByNicknameUrlProvider.GetUrl(userNickname);
        _browserService.OpenBrowser(url, MobileStrings.Profile);
    }

    private void ExecuteCreateLiveAccountAction()
    {
        // This action needs no payload, so the message is not parsed any further.
        _openLiveAccountPageService.ShowOpenLiveAccountPage();
    }
}
