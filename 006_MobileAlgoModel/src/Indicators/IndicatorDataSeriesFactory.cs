using Core.Tools.Threading;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.Indicators;

/// <summary>
/// Makes the series one line of an indicator instance is written to. Its name comes from the
/// line type and the instance's unique name, so a saved chart finds its series again.
/// </summary>
public sealed class IndicatorDataSeriesFactory : IIndicatorDataSeriesFactory
{
    private readonly Series.IDataSeriesNameProvider _dataSeriesNameProvider;

    public IndicatorDataSeriesFactory(Series.IDataSeriesNameProvider dataSeriesNameProvider)
    {
        _dataSeriesNameProvider = dataSeriesNameProvider;
    }

    public IndicatorDataSeries Create(LineMetadata lineMetadata, IIndicatorMetadata indicatorMetadata, string uniqueIndicatorName, ThreadKind threadKind)
    {
        var lineCount = System.Linq.Enumerable.Count(indicatorMetadata.Lines);
        return new IndicatorDataSeries(lineMetadata.Type, threadKind)
        {
            Name = _dataSeriesNameProvider.GetDataSeriesName(lineMetadata.Type, uniqueIndicatorName, lineCount),
        };
    }
}
