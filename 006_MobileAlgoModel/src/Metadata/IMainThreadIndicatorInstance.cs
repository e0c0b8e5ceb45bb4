/*
 * Declares a disposable main-thread indicator instance with a list of indicator data series and a
 * way to modify its parameters.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.Metadata;

public interface IMainThreadIndicatorInstance : IDisposable
{
    IList<IndicatorDataSeries> DataSeries { get; }

    void ModifyParameters(IReadOnlyDictionary<string, object> parameterValues);
}
