/*
 * An immutable pair of a main-thread source series and a UI-thread target series with the same
 * element type, handed to the SingleDataSeriesSynchronizationService constructor.
 */
using System;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.DataManager
{
	public class SingleDataSeriesSynchronizationServiceParameters<T> where T : struct, IEquatable<T>
	{
		public SingleDataSeriesSynchronizationServiceParameters(WritableDataSeries<T> mainThreadDataSeries, WritableDataSeries<T> uiThreadDataSeries)
		{
			MainThreadDataSeries = mainThreadDataSeries;
			UIThreadDataSeries   = uiThreadDataSeries;
		}

		public WritableDataSeries<T> MainThreadDataSeries { get; }
		public WritableDataSeries<T> UIThreadDataSeries   { get; }
	}
}
