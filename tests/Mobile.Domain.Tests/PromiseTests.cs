/*
 * Pins down how Promise, MultiPromise and AsyncRequestStatusSubscription behave. Handlers run
 * synchronously when a promise is completed or cancelled, and only the side matching the result
 * runs. Late handlers fire at once, and awaiting yields the result or throws on cancellation. The
 * tests raise completions by hand, so every assertion right after a raise relies on the handlers
 * having already run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Copy;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Tests;

public class PromiseTests
{
    [Fact]
    public void CompletedPromise_RunsSuccessHandlers_AndNotFailureHandlers()
    {
        var promise = new Promise<PromiseResult>(CancellationToken.None);
        PromiseResult succeeded = null;
        var failed = false;
        // OnSuccess returns the promise, so both handlers land on the same object.
        promise.OnSuccess(result => succeeded = result).OnFailure(_ => failed = true);

        Assert.False(promise.IsCompleted);
        // PromiseResult.Success routes to the success handler only; PromiseResult.Failure in the
        // next test routes to OnFailure only.
        promise.RaiseCompleted(PromiseResult.Success);

        Assert.True(promise.IsCompleted);
        Assert.Same(PromiseResult.Success, succeeded);
        Assert.False(failed);
    }

    [Fact]
    public void FailedPromise_RunsFailureHandlers_AndNotSuccessHandlers()
    {
        var promise = new Promise<PromiseResult>(CancellationToken.None);
        var succeeded = false;
        PromiseResult failure = null;
        promise.OnSuccess(_ => succeeded = true).OnFailure(result => failure = result);

        promise.RaiseCompleted(PromiseResult.Failure);

        Assert.True(promise.IsCompleted);
        Assert.False(succeeded);
        Assert.Same(PromiseResult.Failure, failure);
    }

    [Fact]
    public void HandlerAddedAfterCompletion_RunsAtOnce()
    {
        // WithResult gives a promise that is already completed.
        var promise = Promise.WithResult(PromiseResult.Success);
        var called = 0;

        promise.OnCompleted(_ => called++);

        // Exactly one call: the handler ran during OnCompleted and is not queued to run a second
        // time.
        Assert.Equal(1, called);
    }

    [Fact]
    public async Task AwaitingAPromise_GivesItsResult_AndCancellationThrows()
    {
        var completing = new Promise<PromiseResult>(CancellationToken.None);
        completing.RaiseCompleted(PromiseResult.Success);
        Assert.Same(PromiseResult.Success, await completing);
        Assert.False((await Promise.WithResult(PromiseResult.Failure)).Succeed);

        using var source = new CancellationTokenSource();
        var cancelled = new Promise<PromiseResult>(source.Token);
        var cancelledEvents = 0;
        cancelled.OnCancelled(() => cancelledEvents++);
        // Cancelling the token the promise was made with runs OnCancelled synchronously and once,
        // and leaves the promise uncompleted.
        source.Cancel();

        Assert.Equal(1, cancelledEvents);
        Assert.False(cancelled.IsCompleted);
        // ThrowsAnyAsync also accepts subclasses such as TaskCanceledException.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(async () => await cancelled);
    }

    [Fact]
    public void MultiPromise_CompletesWhenAllInnerPromisesComplete_AndFailsIfOneFails()
    {
        var first = new Promise<PromiseResult>(CancellationToken.None);
        var second = new Promise<PromiseResult>(CancellationToken.None);
        var multi = MultiPromise.CreateFrom<PromiseResult>(new IPromise<PromiseResult>[] { first, second });
        MultiPromiseResult<PromiseResult> result = null;
        multi.OnCompleted(r => result = r);

        first.RaiseCompleted(PromiseResult.Success);
        // After only one of the two inner promises completes, the combined handler has not run.
        Assert.Null(result);
        second.RaiseCompleted(PromiseResult.Failure);

        Assert.NotNull(result);
        Assert.False(result.Succeed);
        // Results follow the order of the array given to CreateFrom, not the order of completion,
        // and one failure makes Succeed false.
        Assert.Equal(new[] { PromiseResult.Success, PromiseResult.Failure }, result.Results);
    }

    [Fact]
    public void WaitingForFollowersRequests_Ends_WhenTheStatusJumpsPastThem()
    {
        var statusReader = new StatusReader();
        var wait = AsyncRequestStatusSubscription.WaitForStatus(statusReader, AvailableStatus.FollowersRequestsAllowed, CancellationToken.None);

        // The target is FollowersRequestsAllowed, yet AllRequestsAllowed also ends the wait, so a
        // status past the target counts as reached.
        statusReader.Change(AvailableStatus.AllRequestsAllowed);

        Assert.True(wait.IsCompletedSuccessfully);
    }

    private sealed class StatusReader : ICopyAvailableRequestsStatusReader
    {
        /// <summary>
        /// Holds the enum's default value until Change is called.
        /// </summary>
        public AvailableStatus Status { get; private set; }

        public event Action StatusChanged;

        public void Change(AvailableStatus status)
        {
            // Status is set before the event is raised, so subscribers read the new value.
            Status = status;
            StatusChanged?.Invoke();
        }
    }
}
