/*
 * Builds a collection of converted items from a source collection and a per-item converter. The
 * result is disposable, so the caller that creates it holds and releases it.
 */
namespace Mobile.Domain.Repositories.Collections.Converting.Distinct
{
    public interface IConvertedRepositoryDistinctItemsCollectionFactory
    {
        IDisposableRepositoryItems<TResult> Create<TSource, TResult>(
            IRepositoryItems<TSource> repositoryItems, IRepositoryItemsConverter<TSource, TResult> converter);
    }
}
