/*
 * Container-exported factory that wraps any value in a new, logging Context<T>.
 */
using Core.Container;

namespace Mobile.Domain.Context;

[Export(typeof(IContextFactory))]
public class ContextFactory : IContextFactory
{
    public IContext<T> Create<T>(T value)
    {
        return new Context<T>(value);
    }
}
