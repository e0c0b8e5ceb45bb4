/*
 * Declares creation of a service pairing a main-thread writable series with a UI-thread one of the
 * same struct element type.
 */
using System;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.DataManager;

public interface ISingleDataSeriesSynchronizationServiceFactory
{
    ISingleDataSeriesSynchronizationService Create<T>(WritableDataSeries<T> mainThreadDataSeries, WritableDataSeries<T> uiThreadDataSeries)
        where T : struct, IEquatable<T>;
}
