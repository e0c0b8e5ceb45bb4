/*
 * Defines the indexed series type, readable and writable per index, that indicator results and
 * price fields share.
 */
namespace Mobile.Indicators.Internals
{
    public interface DataSeries
    {
        double this[int index] { get; set; }
    }
}
