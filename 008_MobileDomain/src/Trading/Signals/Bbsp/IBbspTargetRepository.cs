/*
 * Returns the target for one symbol alias, wrapped in IRW.
 */
using Mobile.Domain.ReferenceCounter;

namespace Mobile.Domain.Trading.Signals.Bbsp
{
    public interface IBbspTargetRepository
    {
        IRW<IBbspTarget> GetSingleTarget(string symbolAlias);
    }
}
