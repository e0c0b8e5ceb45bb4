/*
 * Builds UI-thread indicator instances by handing a settings object, a panel context and a fixed
 * set of shared dependencies to a new UIThreadIndicatorInstance. The factory is exported as a
 * single instance and must be constructed on the UI thread, which the constructor asserts. All
 * dependencies are captured once at construction and reused for every Create call. The main-thread
 * indicator instance factory is forwarded as a Lazy, and the Y transformation is passed as a
 * function of the panel context, so the instance can build one for whichever panel it is given.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Indicators;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators.DataSeries;
using Mobile.ViewModels.Chart.Panels.Indicators.Lines;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	[Export(InstanceKind.Single, typeof(IUIIndicatorInstanceFactory))]
	public class UIIndicatorInstanceFactory : IUIIndicatorInstanceFactory
	{
		private readonly IIndicatorDataSeriesFactory _indicatorDataSeriesFactory;

		private readonly IIndicatorDataSeriesSynchronizationServiceFactory _indicatorDataSeriesSynchronizationServiceFactory;

		/// <summary>
		/// This is forwarded as a factory rather than one transformation, because each
		/// transformation is bound to a panel context.
		/// </summary>
		private readonly Func<IPanelContext, IIndicatorYTransformation> _indicatorYTransformationFactory;

		private readonly IMainThreadDispatcher _mainThreadDispatcher;

		/// <summary>
		/// This class never reads Value, so the wrapped factory is not resolved here. Resolving it
		/// is left to whoever the Lazy is handed to.
		/// </summary>
		private readonly Lazy<IMainThreadIndicatorInstanceFactory> _mainThreadIndicatorInstanceFactory;

		private readonly ISynchronizeIndicatorLineStylesUIThreadServiceFactory _synchronizeIndicatorLineStylesUIThreadServiceFactory;

		private readonly ISynchronizeIndicatorParameterValuesUIThreadServiceFactory _synchronizeIndicatorParameterValuesUIThreadServiceFactory;

		private readonly IUIThreadLineFactory _uiThreadLineFactory;

		public UIIndicatorInstanceFactory(IMainThreadDispatcher mainThreadDispatcher, IUIThreadLineFactory uiThreadLineFactory, IIndicatorDataSeriesFactory indicatorDataSeriesFactory, IIndicatorDataSeriesSynchronizationServiceFactory indicatorDataSeriesSynchronizationServiceFactory, Lazy<IMainThreadIndicatorInstanceFactory> mainThreadIndicatorInstanceFactory, ISynchronizeIndicatorParameterValuesUIThreadServiceFactory synchronizeIndicatorParameterValuesUIThreadServiceFactory, ISynchronizeIndicatorLineStylesUIThreadServiceFactory synchronizeIndicatorLineStylesUIThreadServiceFactory, Func<IPanelContext, IIndicatorYTransformation> indicatorYTransformationFactory)
		{
			// Construction must happen on the UI thread, and the assert checks it before any field
			// is set.
			ThreadAssert.IsUI();
			_mainThreadDispatcher = mainThreadDispatcher;
			_uiThreadLineFactory = uiThreadLineFactory;
			_indicatorDataSeriesFactory = indicatorDataSeriesFactory;
			_indicatorDataSeriesSynchronizationServiceFactory = indicatorDataSeriesSynchronizationServiceFactory;
			_mainThreadIndicatorInstanceFactory = mainThreadIndicatorInstanceFactory;
			_synchronizeIndicatorParameterValuesUIThreadServiceFactory = synchronizeIndicatorParameterValuesUIThreadServiceFactory;
			_synchronizeIndicatorLineStylesUIThreadServiceFactory = synchronizeIndicatorLineStylesUIThreadServiceFactory;
			_indicatorYTransformationFactory = indicatorYTransformationFactory;
		}

		/// <summary>
		/// Create itself asserts no thread. Each call returns a new instance, and the factory keeps
		/// no reference to it.
		/// </summary>
		public IUIThreadIndicatorInstance Create(IUIThreadIndicatorSettings settings, IPanelContext panelContext)
		{
			return new UIThreadIndicatorInstance(settings, panelContext, _mainThreadDispatcher, _uiThreadLineFactory, _indicatorDataSeriesFactory, _indicatorDataSeriesSynchronizationServiceFactory, _mainThreadIndicatorInstanceFactory, _synchronizeIndicatorParameterValuesUIThreadServiceFactory, _synchronizeIndicatorLineStylesUIThreadServiceFactory, _indicatorYTransformationFactory);
		}
	}
}
