/*
 * Holds a stop-limit range that starts at 5 and returns to 5 on Reset.
 */
namespace Mobile.Domain.Context;

public class StopLimitRangeContext : Context<decimal>, IStopLimitRangeContext
{
    public const int DefaultLimitRange = 5;

    public StopLimitRangeContext() 
        : base(DefaultLimitRange)
    {
    }

    public void Reset() => 
        Value = DefaultLimitRange;
}
