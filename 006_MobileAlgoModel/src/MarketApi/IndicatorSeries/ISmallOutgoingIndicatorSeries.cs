/*
 * Adds an identity and a read of values from a start index as a double array.
 */
namespace Mobile.AlgoModel.MarketApi.IndicatorSeries;

public interface ISmallOutgoingIndicatorSeries : ISmallIndicatorSeriesBase
{
    string Identity { get; }

    double[] GetChanges(int startIndex);
}
