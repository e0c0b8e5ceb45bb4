/*
 * Promise outcome that pairs an overall success flag with an array of individual results.
 */
namespace Mobile.Domain.Promises;

public class MultiPromiseResult<T> : PromiseResult
{
    public MultiPromiseResult(bool succeed, T[] results)
        : base(succeed)
    {
        Results = results;
    }

    public T[] Results { get; }
}
