/*
 * Pairs a job's input parameter with its result in an immutable record with value equality; Create
 * lets the compiler infer the type arguments.
 */
#nullable enable
namespace Mobile.Infrastructure.Server.Connections.BestProxy.Measure
{
    public record JobResult<TParameter, TResult>(TParameter Parameter, TResult Result);

    public static class JobResult
    {
        public static JobResult<TParameter, TResult> Create<TParameter, TResult>(TParameter parameter, TResult result)
        {
            return new JobResult<TParameter, TResult>(parameter, result);
        }
    }
}
