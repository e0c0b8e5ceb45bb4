/*
 * Shows a modal troubleshooting confirmation. Only if the user confirms does it write an
 * error-level log entry and, in builds that show test tools, a toast. _lastShowTime, compared
 * against _showTimeout, can suppress repeated calls.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Time;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Dialogs;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.LocalizedStrings;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

[Export(InstanceKind.Transient, typeof(ITroubleshootingSenderService))]
public class TroubleshootingSenderService : ITroubleshootingSenderService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("TroubleshootingSenderService");

    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IDialogService _dialogService;
    private readonly ILocalTimeService _localTimeService;
    private readonly IToastService _toastService;

    private DateTime? _lastShowTime;

    /// <summary>
    /// With a zero window, the early return at the top fires only if the current time reads earlier
    /// than _lastShowTime.
    /// </summary>
    private readonly TimeSpan _showTimeout = TimeSpan.FromSeconds(0);

    public TroubleshootingSenderService(
        ILocalTimeService localTimeService,
        IDialogService dialogService,
        IToastService toastService,
        IBuildConfiguration buildConfiguration)
    {
        _localTimeService = localTimeService;
        _dialogService = dialogService;
        _toastService = toastService;
        _buildConfiguration = buildConfiguration;
    }

    public async Task ShowDialogAndSendTroubleshootingInformationOnOK()
    {
        if (_lastShowTime.HasValue && _localTimeService.LocalUtcNow - _lastShowTime.Value < _showTimeout)
        {
            return;
        }

        // The time is recorded before the dialog is awaited, so the check above also applies to
        // calls made while a dialog is still open.
        _lastShowTime = _localTimeService.LocalUtcNow;

        var result = await _dialogService.ShowModalConfirmationAsync(
            MobileStrings.Troubleshooting_Title,
            MobileStrings.Troubleshooting_ByPressingSubmitButtonYouWillSendTroubleshootingInformationToTheSupportTeam_,
            MobileStrings.Troubleshooting_Submit,
            MobileStrings.Cancel);

        // Cancel, or any result other than a successful true, ends the call here without logging.
        if (!result.SucceededWith(true))
        {
            return;
        }

        _logger.Error("Troubleshooting information");

        if (_buildConfiguration.ShowTestTools)
        {
            _toastService.ShowSingleToast("Troubleshooting was sent.");
        }
    }
}
