/*
 * Hosts one small indicator on a message dispatcher and drives its lifecycle. Construction only
 * subscribes to two messages. The whole object graph is built when InitializeSmallIndicatorMessage
 * arrives. A single MessageHandlingStrategy wraps the dispatcher and is shared by the symbols
 * provider, the frame source and the market data provider. Calculate messages are then forwarded
 * to the root indicator, and Dispose tears everything down.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.FrameSource;
using Mobile.AlgoModel.Indicator;
using Mobile.AlgoModel.MarketApi;
using Mobile.AlgoModel.Messages.Initialization;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.ChartFrames;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class SmallIndicatorController : IDisposable
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger("SmallIndicatorController");

		private readonly IAlgoActivator _algoActivator;
		private readonly ChartFramePeriod _chartFramePeriod;
		private readonly IMessageDispatcher _messageDispatcher;
		private readonly IIndicatorMetadata _metadata;
		private readonly IDictionary<string, object> _parameterValues;
		private readonly string _symbolName;

		/// <summary>
		/// These stay null until Initialize runs, which is why every later use goes through a
		/// null-conditional.
		/// </summary>
		private AlgoContext _algoContext;
		private ISmallIndicatorWrapper _rootIndicator;
		private SmallFrameSource _smallFrameSource;
		private ISmallIndicatorWrapperProvider _smallIndicatorWrapperProvider;
		private ISmallMarketDataProvider _smallMarketDataProvider;
		private ISmallSymbolsProvider _smallSymbolsProvider;

		public SmallIndicatorController(
			IIndicatorMetadata metadata,
			string symbolName,
			ChartFramePeriod chartFramePeriodValue,
			IDictionary<string, object> parameterValues,
			IMessageDispatcher messageDispatcher,
			IAlgoActivator algoActivator)
		{
			_metadata = metadata;
			_symbolName = symbolName;
			_chartFramePeriod = chartFramePeriodValue;
			_parameterValues = parameterValues;
			_messageDispatcher = messageDispatcher;
			_algoActivator = algoActivator;

			// The handlers keep this instance reachable from the dispatcher, so Dispose must
			// unsubscribe them.
			_messageDispatcher.Subscribe<InitializeSmallIndicatorMessage>(Initialize);
			_messageDispatcher.Subscribe<CalculateIndicatorMessage>(CalculateIndicator);
		}


		private void Initialize(InitializeSmallIndicatorMessage c)
		{
			_logger.Info("Initialize");

			var dispatcherStrategy = _messageDispatcher;
			var smallMessageHandler = new MessageHandlingStrategy(dispatcherStrategy);

			// The SmallSymbolsProvider constructor registers the base symbol and immediately asks
			// for its info and subscription. Message traffic therefore starts here, during
			// Initialize.
			_smallSymbolsProvider = new SmallSymbolsProvider(
				_symbolName,
				new SmallSymbolControllerFactory(smallMessageHandler),
				new SmallSymbolFactory());

			_smallFrameSource = new SmallFrameSource(smallMessageHandler);

			_smallMarketDataProvider = new SmallMarketDataProvider(_symbolName, _chartFramePeriod,
				new SmallChartSourceControllerFactory(smallMessageHandler, _smallFrameSource));

			// Parameter conversion needs BaseChartSource, so the market data provider must be
			// built before this step.
			var parameterValues = ParametersConverter.ConvertParameters(_metadata, _parameterValues,
				_smallMarketDataProvider.BaseChartSource);

			_smallIndicatorWrapperProvider = new SmallIndicatorWrapperProvider(_algoActivator);

			_algoContext = new AlgoContext(_smallMarketDataProvider, _smallIndicatorWrapperProvider,
				new SymbolsObserver(dispatcherStrategy), _smallSymbolsProvider);

			// CreateRoot may return null, as the null-conditional below allows. In that case
			// Initialize and every later Calculate do nothing.
			_rootIndicator =
				_smallIndicatorWrapperProvider.CreateRoot(_smallMarketDataProvider.BaseChartSource, _metadata.Type,
					parameterValues, _algoContext);

			_rootIndicator?.Initialize();
		}

		private void CalculateIndicator(CalculateIndicatorMessage c)
		{
			// If calculation is requested before initialization, it is silently ignored.
			_rootIndicator?.Calculate();
		}

		public void Dispose()
		{
			_logger.Info("Dispose");

			// A frame is raised on the frame source before the handlers are unsubscribed and the
			// services disposed.
			_smallFrameSource?.RaiseFrame();

			_messageDispatcher.Unsubscribe<InitializeSmallIndicatorMessage>(Initialize);
			_messageDispatcher.Unsubscribe<CalculateIndicatorMessage>(CalculateIndicator);

			// Every service call is null-conditional, so Dispose also works when Initialize never
			// ran.
			_rootIndicator?.Dispose();
			_smallSymbolsProvider?.Dispose();
			_smallFrameSource?.Dispose();
			_smallMarketDataProvider?.Dispose();
			_smallIndicatorWrapperProvider?.Dispose();

			_algoContext = null;
			_rootIndicator = null;
		}
	}
}
