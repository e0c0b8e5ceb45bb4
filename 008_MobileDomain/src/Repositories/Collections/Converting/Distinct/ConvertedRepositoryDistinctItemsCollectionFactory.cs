/*
 * A singleton factory that passes its collection factory to every converted distinct collection it
 * creates, so each view builds its own internal result collection from it.
 */
using Core.Container;

namespace Mobile.Domain.Repositories.Collections.Converting.Distinct;

[Export(InstanceKind.Singleton, As = typeof(IConvertedRepositoryDistinctItemsCollectionFactory))]
public sealed class ConvertedRepositoryDistinctItemsCollectionFactory : IConvertedRepositoryDistinctItemsCollectionFactory
{
    private readonly IRepositoryItemsCollectionFactory _repositoryItemsCollectionFactory;

    public ConvertedRepositoryDistinctItemsCollectionFactory(IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
    {
        _repositoryItemsCollectionFactory = repositoryItemsCollectionFactory;
    }

    /// <summary>
    /// Each call returns a new view that subscribes to the source immediately. Disposing that view
    /// detaches it and disposes its converted items.
    /// </summary>
    public IDisposableRepositoryItems<TResult> Create<TSource, TResult>(IRepositoryItems<TSource> repositoryItems, IRepositoryItemsConverter<TSource, TResult> converter)
    {
        return new ConvertedRepositoryDistinctItemsCollection<TSource, TResult>(repositoryItems, converter, _repositoryItemsCollectionFactory);
    }
}
