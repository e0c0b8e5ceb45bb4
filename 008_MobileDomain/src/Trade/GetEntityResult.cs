/*
 * Pairs the success flag from PromiseResult with the entity that a lookup returned.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Trade;

public class GetEntityResult<T> : PromiseResult
{
    public GetEntityResult(bool succeed, T entity)
        : base(succeed)
    {
        Entity = entity;
    }

    public T Entity { get; }
}
