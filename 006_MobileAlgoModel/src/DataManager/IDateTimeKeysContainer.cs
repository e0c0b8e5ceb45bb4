/*
 * Declares the shared base of data managers: an open-time series and a settable frame period.
 */
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.DataManager;

public interface IDateTimeKeysContainer
{
    public TimeSeries OpenTime { get; }
    ChartFramePeriod ChartFramePeriod { get; set; }
}
