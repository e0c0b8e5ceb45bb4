/*
 * Runs one job over each parameter and returns a JobResult per parameter, either in sequence, in
 * parallel, or racing for the fastest within a timeout.
 */
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Measure;

public interface IJobExecutionStrategy
{
    Task<JobResult<TParameter, TResult>[]> ExecuteAllInSequenceAsync<TParameter, TResult>(
        TParameter[] parameters,
        Func<TParameter, TResult> job,
        IPublicCancellationToken cancellationToken );

    /// <summary>
    /// Same as the synchronous-job overload, but each job returns a task.
    /// </summary>
    Task<JobResult<TParameter, TResult>[]> ExecuteAllInSequenceAsync<TParameter, TResult>(
        TParameter[] parameters,
        Func<TParameter, Task<TResult>> job,
        IPublicCancellationToken cancellationToken );

    /// <summary>
    /// The only variant with a timeout and a fallback default value, and without a cancellation
    /// token.
    /// </summary>
    Task<JobResult<TParameter, TResult>[]> ExecuteFastestAsync<TParameter, TResult>(
        TParameter[] parameters,
        Func<TParameter, Task<TResult>> job,
        TimeSpan timeout,
        TResult defaultValue );

    Task<JobResult<TParameter, TResult>[]> ExecuteAllParallelAsync<TParameter, TResult>(
        TParameter[] parameters,
        Func<TParameter, Task<TResult>> job,
        IPublicCancellationToken cancellationToken );
}
