/*
 * Decimal value context for the stop-limit range that can also be reset.
 */
namespace Mobile.Domain.Context
{
    public interface IStopLimitRangeContext : IContext<decimal>
    {
        void Reset();
    }
}
