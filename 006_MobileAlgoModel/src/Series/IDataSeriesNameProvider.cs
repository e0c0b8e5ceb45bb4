/*
 * Declares how a data series name is built from line type, indicator unique name and line count.
 */
namespace Mobile.AlgoModel.Series;

public interface IDataSeriesNameProvider
{
    string GetDataSeriesName(string lineType, string indicatorUniqueName, int linesCount);
}
