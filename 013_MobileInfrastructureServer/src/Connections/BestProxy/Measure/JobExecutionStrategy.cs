/*
 * Each method returns one JobResult per parameter, made by JobResult.Create. The sequential method
 * awaits each job before calling the next. The parallel ones call every job up front, so a slow
 * job never delays the start of another.
 */
using Core.Container;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Measure;

/// <summary>
/// Runs one job per parameter: one after another, all at once, or all at once for at most a timeout
/// (a job not done by then gives the default value). Results come in parameter order, the fastest ones in
/// the order they finished.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IJobExecutionStrategy))]
public sealed class JobExecutionStrategy : IJobExecutionStrategy
{
    public Task<JobResult<TParameter, TResult>[]> ExecuteAllInSequenceAsync<TParameter, TResult>(
        TParameter[] parameters,
        Func<TParameter, TResult> job,
        IPublicCancellationToken cancellationToken)
    {
        // The job runs synchronously on the calling thread.
        return ExecuteAllInSequenceAsync(parameters, parameter => Task.FromResult(job(parameter)), cancellationToken);
    }

    public async Task<JobResult<TParameter, TResult>[]> ExecuteAllInSequenceAsync<TParameter, TResult>(
        TParameter[] parameters,
        Func<TParameter, Task<TResult>> job,
        IPublicCancellationToken cancellationToken)
    {
        var results = new List<JobResult<TParameter, TResult>>(parameters.Length);
        foreach (var parameter in parameters)
        {
            // Cancellation is checked only between jobs: cancelling throws and drops the results
            // gathered so far.
            cancellationToken.SystemThreadingToken.ThrowIfCancellationRequested();
            results.Add(JobResult.Create(parameter, await job(parameter)));
        }

        return results.ToArray();
    }

    public async Task<JobResult<TParameter, TResult>[]> ExecuteFastestAsync<TParameter, TResult>(
        TParameter[] parameters,
        Func<TParameter, Task<TResult>> job,
        TimeSpan timeout,
        TResult defaultValue)
    {
        var finished = new List<JobResult<TParameter, TResult>>(parameters.Length);
        var running = parameters.Select(parameter => (Parameter: parameter, Task: job(parameter))).ToList();
        // The deadline starts once all jobs have started. Jobs still running at the deadline are
        // not cancelled, only no longer awaited.
        var deadline = Task.Delay(timeout);
        while (running.Count > 0)
        {
            var done = await Task.WhenAny(running.Select(item => (Task)item.Task).Append(deadline));
            if (done == deadline)
            {
                break;
            }

            var item = running.First(candidate => candidate.Task == done);
            running.Remove(item);
            // A faulted or cancelled job yields defaultValue. Example with a 2 s timeout and
            // parameters A, B, C: B finishes at 0.5 s, A faults at 1 s, and C is still running at
            // 2 s. The result is B's value, then A and C with defaultValue.
            finished.Add(JobResult.Create(item.Parameter, item.Task.IsCompletedSuccessfully ? item.Task.Result : defaultValue));
        }

        finished.AddRange(running.Select(item => JobResult.Create(item.Parameter, defaultValue)));
        return finished.ToArray();
    }

    public async Task<JobResult<TParameter, TResult>[]> ExecuteAllParallelAsync<TParameter, TResult>(
        TParameter[] parameters,
        Func<TParameter, Task<TResult>> job,
        IPublicCancellationToken cancellationToken)
    {
        var tasks = parameters.Select(job).ToArray();
        // Cancellation stops only the waiting, not the jobs. A faulted job makes the await throw,
        // so no partial results come back.
        var results = await Task.WhenAll(tasks).WaitAsync(cancellationToken.SystemThreadingToken);
        return parameters.Select((parameter, index) => JobResult.Create(parameter, results[index])).ToArray();
    }
}
