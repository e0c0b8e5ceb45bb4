/*
 * Command that opens one fixed address, chosen when the command is built, in an external app or
 * browser. It is always executable and finishes synchronously with a completed task.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Commands.FollowUs;

public class FollowUsCommand : AsyncMobileCommandBase, IFollowUsCommand
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FollowUsCommand));
    private readonly IExternalAppUrlService _externalAppUrlService;
    private readonly string _url;

    public FollowUsCommand(string url, IExternalAppUrlService externalAppUrlService)
    {
        _url = url;
        _externalAppUrlService = externalAppUrlService;
    }

    protected override bool CanExecuteAlwaysTrue => true;

    protected override Task ExecuteForMainThread()
    {
        try
        {
            _logger.Info("Opening url: " + _url);

            // Failures are logged as warnings and swallowed, so a tap that cannot open the address
            // does not fault the command's task.
            _externalAppUrlService.OpenInExternalAppOrBrowser(_url.NotNull());
        }
        catch (Exception e)
        {
            _logger.Warn(e, "Failed to open in app or external browser");
        }

        return Task.CompletedTask;
    }
}
