/*
 * Provides a test tool command that raises an event nothing in this class subscribes to. A log
 * line is written before and after, so the log shows whether raising an event with no subscribers
 * returns normally.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using ViewModels.Commands;

[Export(InstanceKind.SingleGlobal, new[] { typeof(ICheckRaiseEventWithoutSubscribersCommand) })]
public class CheckRaiseEventWithoutSubscribersCommand : MobileCommandBase, ICheckRaiseEventWithoutSubscribersCommand
{
    public CheckRaiseEventWithoutSubscribersCommand() : base(true, false)
    {
    }

    protected override void ExecuteForMainThread()
    {
        _logger.Info("Begin execute CheckRaiseEventWithoutSubscribersCommand");

        // Raise is an extension from Core.Tools.Extensions; if it throws, the second log line is
        // never written.
        EventWithoutSubscribers.Raise();

        _logger.Info("Raised EventWithoutSubscribers");
    }

    public event Action EventWithoutSubscribers;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CheckRaiseEventWithoutSubscribersCommand");
}
