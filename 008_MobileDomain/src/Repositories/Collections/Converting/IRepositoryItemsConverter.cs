/*
 * Maps one item to another. Through variance, a converter from object to string can be assigned
 * where a converter from string to object is expected.
 */
namespace Mobile.Domain.Repositories.Collections.Converting
{
    public interface IRepositoryItemsConverter<in TSource, out TResult>
    {
        TResult Convert(TSource source);
    }
}
