/*
 * Declares creation of an indicator data series from line and indicator metadata, a unique
 * indicator name and a thread kind.
 */
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.DataSeries;
using Core.Tools.Threading;

namespace Mobile.AlgoModel.Indicators;

public interface IIndicatorDataSeriesFactory
{
    IndicatorDataSeries Create(LineMetadata lineMetadata, IIndicatorMetadata indicatorMetadata, string uniqueIndicatorName, ThreadKind threadKind);
}
