/*
 * Counts device orientation changes that arrive close together, and asks the troubleshooting
 * sender to show its dialog once the count reaches the threshold. The count and the last rotation
 * time are the only state, and both live on the main thread, because the handler is attached to
 * OrientationChangedInMainThread. Dispose must be called to detach the handler from the provider.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Time;
using Mobile.ViewModels.Services.DeviceOrientation;
using Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

namespace Mobile.ViewModels.CTraderId.MobilePasscode;

/// <summary>
/// Six orientation changes, each within five seconds of the previous one, show the troubleshooting dialog,
/// as seven taps on the logo do.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ISendTroubleshootingOnSpecificDeviceRotationsService))]
public sealed class SendTroubleshootingOnSpecificDeviceRotationsService : ISendTroubleshootingOnSpecificDeviceRotationsService
{
    private const int RotationCountToSendReport = 6;

    private readonly IDeviceOrientationProvider _deviceOrientationProvider;
    private readonly ILocalTimeService _localTimeService;
    private readonly TimeSpan _rotationTimeout = 5.Seconds();
    private readonly ITroubleshootingSenderService _troubleshootingSenderService;
    private DateTime? _previousRotationTime;
    private int _rotationCount;

    public SendTroubleshootingOnSpecificDeviceRotationsService(
        IDeviceOrientationProvider deviceOrientationProvider,
        ILocalTimeService localTimeService,
        ITroubleshootingSenderService troubleshootingSenderService)
    {
        _deviceOrientationProvider = deviceOrientationProvider;
        _localTimeService = localTimeService;
        _troubleshootingSenderService = troubleshootingSenderService;
        _deviceOrientationProvider.OrientationChangedInMainThread += OnOrientationChanged;
    }

    public void Dispose()
    {
        _deviceOrientationProvider.OrientationChangedInMainThread -= OnOrientationChanged;
    }

    /// <summary>
    /// The handler is async void because it is an event handler. A failure inside the awaited
    /// dialog call is not returned to any caller.
    /// </summary>
    private async void OnOrientationChanged(DeviceOrientation orientation)
    {
        // A gap longer than five seconds starts a new series. A gap of exactly five seconds is not
        // strictly greater, so the series continues. The first rotation ever seen has no previous
        // time, so it never resets.
        if (_previousRotationTime.HasValue && _localTimeService.LocalUtcNow - _previousRotationTime.Value > _rotationTimeout)
        {
            _rotationCount = 0;
        }

        // The late rotation that caused a reset still counts as 1. For example, with rotations at
        // 0, 2, 9 and 10 s, the count goes 1, 2, 1, 2.
        _rotationCount++;
        _previousRotationTime = _localTimeService.LocalUtcNow;

        if (_rotationCount == RotationCountToSendReport)
        {
            // The state is cleared before the await, so rotations made while the dialog is open
            // begin a fresh series. They do not fire the dialog again on the next turn.
            _rotationCount = 0;
            _previousRotationTime = null;
            await _troubleshootingSenderService.ShowDialogAndSendTroubleshootingInformationOnOK();
        }
    }
}
