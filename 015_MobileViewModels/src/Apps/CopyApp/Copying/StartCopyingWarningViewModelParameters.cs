/*
 * Carries the broker title, the strategy name and the caller's completion source into the warning
 * page's initialization.
 */
using Mobile.Domain.TestInstrumentation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public sealed class StartCopyingWarningViewModelParameters : MemoryTrackingObject
{
    public string BrokerTitle { get; set; }

    public string StrategyName { get; set; }

    public TaskCompletionSource<StartCopyingWarningResult> Task { get; set; }
}
