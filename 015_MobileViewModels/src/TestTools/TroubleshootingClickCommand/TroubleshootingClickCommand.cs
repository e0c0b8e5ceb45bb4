/*
 * Counts rapid taps. On the seventh tap in a row with no gap longer than five seconds, it resets
 * the count and asks the troubleshooting sender service to show its dialog. The streak lives in
 * _clickCount and _previousClickTime, which persist across executions of this singleton.
 */
using Mobile.Domain.Time;
using Mobile.ViewModels.Commands;
using Core.Container;
using Core.Tools.Extensions;
using System;

namespace Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

[Export(InstanceKind.Singleton, typeof(ITroubleshootingClickCommand))]
public class TroubleshootingClickCommand : MobileCommandBase, ITroubleshootingClickCommand
{
    private const int ClickCountToSendReport = 7;

    private readonly ILocalTimeService _localTimeService;
    private readonly ITroubleshootingSenderService _troubleshootingSenderService;

    private int _clickCount;
    private DateTime? _previousClickTime;

    private readonly TimeSpan _clickTimeout = 5.Seconds();

    public TroubleshootingClickCommand(ILocalTimeService localTimeService, ITroubleshootingSenderService troubleshootingSenderService)
        : base(true, false)
    {
        _localTimeService = localTimeService;
        _troubleshootingSenderService = troubleshootingSenderService;
    }

    protected override async void ExecuteForMainThread()
    {
        // A gap longer than _clickTimeout discards the streak before the new tap is counted. For
        // example, taps at 0, 1 and 2 s followed by one at 8 s leave the count at 1, not 4.
        if (_previousClickTime.HasValue && _localTimeService.LocalUtcNow - _previousClickTime.Value > _clickTimeout)
        {
            Reset();
        }

        _clickCount++;
        _previousClickTime = _localTimeService.LocalUtcNow;

        if (_clickCount == ClickCountToSendReport)
        {
            // The count is reset before the dialog is awaited, so taps made while the dialog is
            // open start a new streak.
            Reset();

            await _troubleshootingSenderService.ShowDialogAndSendTroubleshootingInformationOnOK();
        }
    }

    private void Reset()
    {
        _clickCount = 0;
        _previousClickTime = null;
    }
}
