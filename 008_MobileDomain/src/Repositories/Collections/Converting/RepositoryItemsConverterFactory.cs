/*
 * A singleton factory that wraps a plain conversion delegate in a relay converter, which forwards
 * each Convert call to it.
 */
using Core.Container;

namespace Mobile.Domain.Repositories.Collections.Converting;

[Export(InstanceKind.Singleton, As = typeof(IRepositoryItemsConverterFactory))]
public class RepositoryItemsConverterFactory : IRepositoryItemsConverterFactory
{
    public IRepositoryItemsConverter<TSource, TResult> Create<TSource, TResult>(Func<TSource, TResult> converterFunc)
    {
        return new RepositoryItemsRelayConverter<TSource, TResult>(converterFunc);
    }
}
