/*
 * Declares storage of Small chart sources keyed by symbol and time frame, with lookup,
 * lookup-or-create, a presence check and enumeration.
 */
using System.Collections.Generic;
using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.MarketApi;

public interface ISmallChartSourceStorage
{
    ISmallChartSource Get(string symbolName, ChartFramePeriod timeFrame);

    ISmallChartSource GetOrCreate(string symbolName, ChartFramePeriod timeFrame);

    bool Contains(string symbolName, ChartFramePeriod timeFrame);

    IEnumerable<ISmallChartSource> Enumerate();
}
