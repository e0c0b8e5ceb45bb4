/*
 * Base outcome for promises: an immutable success flag, shown by ToString, with shared Success and
 * Failure instances for results that carry no data.
 */
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Promises;

public class PromiseResult : MemoryTrackingObject, IPromiseResult
{
    public PromiseResult(bool succeed)
    {
        Succeed = succeed;
    }

    public bool Succeed { get; }

    public override string ToString()
    {
        return $"Succeed: {Succeed}";
    }

    public static readonly PromiseResult Success = new PromiseResult(true);
    public static readonly PromiseResult Failure = new PromiseResult(false);
}
