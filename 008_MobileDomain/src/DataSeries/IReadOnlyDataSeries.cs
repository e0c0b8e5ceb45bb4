/*
 * Read-only indexed series whose elements must be value types, exposing an indexer and Count.
 */
namespace Mobile.Domain.DataSeries
{
    public interface IReadOnlyDataSeries<T> where T : struct
    {
        T this[int index] { get; }
        int Count { get; }
    }
}
