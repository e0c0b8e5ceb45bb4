/*
 * Handles postMessages from the invite page. Only InviteOpenAlgo is acted on: the algorithm id is
 * parsed from the same message, and the navigation back stack is set to the algo app view. A
 * failed parse is logged at Info level and dropped. Any other type is reported as a DevError.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.PostMessages;

[Export(typeof(IInvitePostMessageHandler))]
public class InvitePostMessageHandler:IInvitePostMessageHandler
{
    private readonly ILogger _logger = LoggerFactory.GetClassLogger("AlgoPostMessageHandler");

    private readonly INavigationService _navigationService;
    private readonly IPostMessageParser _postMessageParser;

    public InvitePostMessageHandler(IPostMessageParser postMessageParser, INavigationService navigationService)
    {
        _postMessageParser = postMessageParser;
        _navigationService = navigationService;
    }

    public void ParseAndExecuteAction(string message)
    {
        if (!_postMessageParser.TryParseMessageType(message, out var messageType))
        {
            _logger.Info($"Failed to parse invite postMessage: {message}");
            return;
        }

        if (messageType == PostMessageType.InviteOpenAlgo)
        {
            ParseAndExecuteOpenAlgoAction(message);
        }
        else
        {
            _logger.DevError($"Unknown invite postMessage type: {messageType}");
        }
    }

    private void ParseAndExecuteOpenAlgoAction(string message)
    {
        if (!_postMessageParser.TryParseAlgorithmId(message, out var algoId))
        {
            _logger.Info($"Failed to parse invite postMessage: {message}");
            return;
        }

        // The parsed id and AppKind.Invite are passed as the view-model parameters, so the algo
        // view knows it was opened from an invite.
        _navigationService.SetBackStack(typeof(AlgoAppViewModel), new AlgoAppViewModelParameters(algoId, AppKind.Invite));
    }
}
