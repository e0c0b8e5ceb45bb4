/*
 * Provides a test tool command that schedules a deliberate crash: each execution creates and
 * starts a new main thread timer whose tick throws an exception.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Timers.PowerConsumingTimer;
using ViewModels.Commands;

[Export(InstanceKind.SingleGlobal, new[] { typeof(ICrashTestWithTimeoutCommand) })]
public class CrashTestWithTimeoutCommand : MobileCommandBase, ICrashTestWithTimeoutCommand
{
    public const int CrashTestTimeoutSeconds = 20;

    public CrashTestWithTimeoutCommand(IPowerConsumingMainThreadTimerFactory powerConsumingMainThreadTimerFactory)
        : base(true, false)
    {
        _powerConsumingMainThreadTimerFactory = powerConsumingMainThreadTimerFactory;
    }

    protected override void ExecuteForMainThread()
    {
        IPowerConsumingMainThreadTimer timer = _powerConsumingMainThreadTimerFactory.Create();
        // With CrashTestTimeoutSeconds at 20, the first tick, and with it the exception, comes 20
        // seconds after the command runs.
        timer.Interval = CrashTestTimeoutSeconds.Seconds();
        // The tick handler throws on the main thread, and nothing here catches the exception.
        timer.Tick += () => throw new Exception("Crash test with timeout");
        timer.Start();
    }

    private readonly IPowerConsumingMainThreadTimerFactory _powerConsumingMainThreadTimerFactory;
}
