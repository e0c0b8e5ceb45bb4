/*
 * A single shared factory that builds one SingleDataSeriesSynchronizationService per pair of
 * main-thread and UI-thread series. It wraps the pair in a parameters object and passes along the
 * injected dispatcher and cancellation-token factory. Each service then takes its own token from
 * that factory.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.AlgoModel.DataManager
{
	[Export(InstanceKind.Singleton, typeof(ISingleDataSeriesSynchronizationServiceFactory))]
	public class SingleDataSeriesSynchronizationServiceFactory : ISingleDataSeriesSynchronizationServiceFactory
	{
		private readonly IPrivateCancellationTokenFactory _cancellationTokenFactory;
		private readonly IUIThreadDispatcher              _uiThreadDispatcher;

		public SingleDataSeriesSynchronizationServiceFactory(IUIThreadDispatcher uiThreadDispatcher, IPrivateCancellationTokenFactory cancellationTokenFactory)
		{
			_uiThreadDispatcher    = uiThreadDispatcher;
			_cancellationTokenFactory = cancellationTokenFactory;
		}

		/// <summary>
		/// Must be called on the main thread, because the service constructor asserts it and
		/// immediately schedules a full copy of mainThreadDataSeries.
		/// </summary>
		public ISingleDataSeriesSynchronizationService Create<T>(WritableDataSeries<T> mainThreadDataSeries, WritableDataSeries<T> uiThreadDataSeries) where T : struct, IEquatable<T>
		{
			return new SingleDataSeriesSynchronizationService<T>(new SingleDataSeriesSynchronizationServiceParameters<T>(mainThreadDataSeries, uiThreadDataSeries), _uiThreadDispatcher, _cancellationTokenFactory);
		}
	}
}
