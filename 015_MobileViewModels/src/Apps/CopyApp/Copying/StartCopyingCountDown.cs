/*
 * Counts down from 10 to 0 in one-second steps and raises Updated after each decrement. The export
 * is transient, so each request gets its own counter, and Dispose cancels the pending delay.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

[Export(typeof(IStartCopyingCountDown), InstanceKind.Transient)]
public sealed class StartCopyingCountDown : IStartCopyingCountDown
{
    private readonly IDelayService _delayService;
    private readonly IPrivateCancellationToken _privateCancellationToken;

    public StartCopyingCountDown(IDelayService delayService, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _delayService = delayService;
        _privateCancellationToken = privateCancellationTokenFactory.Create();
    }

    public event Action Updated;

    /// <summary>
    /// Starting at 10, ten passes of the loop bring it to 0, which takes about ten seconds when no
    /// delay is cancelled.
    /// </summary>
    public int Value { get; private set; } = 10;

    public async Task StartAsync()
    {
        while (Value > 0)
        {
            try
            {
                // A cancelled delay is swallowed, so after Dispose the loop still decrements and
                // raises Updated until Value reaches 0.
                await _delayService.Delay(1.Seconds(), _privateCancellationToken.PublicToken);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }

            Value--;
            Updated?.Raise();
        }
    }

    public void Dispose()
    {
        _privateCancellationToken.Cancel();
    }
}
