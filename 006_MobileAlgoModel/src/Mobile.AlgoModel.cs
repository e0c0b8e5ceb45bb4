/*
 * Registers the module's services with the StrongInject container. Each Register attribute maps
 * one implementation type to the single interface it is resolved as, and gives it a lifetime.
 * Every factory, plus the registry, metadata, naming and filter services, is registered as one
 * shared instance. Controllers, subscriptions, synchronization services and the exchange rate
 * provider get a fresh instance for each dependency that asks for them. The class has no members;
 * the container reads only its attributes.
 */
using StrongInject;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Controllers;
using Mobile.AlgoModel.Controllers.Indicators;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Filter;
using Mobile.AlgoModel.Indicators;
using Mobile.AlgoModel.Metadata;
using Mobile.AlgoModel.Series;
using Mobile.AlgoModel.SymbolsApi.Big;
namespace Mobile.AlgoModel
{
	// Each attribute has three arguments: the concrete type to build, its lifetime, and the
	// interface that consumers request. Scope.SingleInstance means one object is created and
	// shared for as long as the container lives.
	[Register(typeof(DataManagerChartSourceCommandFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Chart.IDataManagerChartSourceCommandFactory))]
	[Register(typeof(MainThreadChartDataSourceFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Chart.IMainThreadChartDataSourceFactory))]
	[Register(typeof(MainThreadDataManagerFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Chart.IMainThreadDataManagerFactory))]
	[Register(typeof(ScalePrecisionCalculator),Scope.SingleInstance, typeof(Mobile.AlgoModel.Chart.IScalePrecisionCalculator))]
	[Register(typeof(MobileBigIndicatorController),Scope.InstancePerDependency, typeof(Mobile.AlgoModel.Controllers.Indicators.IBigIndicatorController))]
	[Register(typeof(MobileChartSeriesControllerFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Controllers.IMobileChartSeriesControllerFactory))]
	[Register(typeof(MainThreadDataManagerSynchronizationService),Scope.InstancePerDependency, typeof(Mobile.AlgoModel.DataManager.IMainThreadDataManagerSynchronizationService))]
	[Register(typeof(SingleDataSeriesSynchronizationServiceFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.DataManager.ISingleDataSeriesSynchronizationServiceFactory))]
	[Register(typeof(UIThreadDataManagerFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.DataManager.IUIThreadDataManagerFactory))]
	[Register(typeof(UIThreadDataManagerSynchronizationContainer),Scope.InstancePerDependency, typeof(Mobile.AlgoModel.DataManager.IUIThreadDataManagerSynchronizationContainer))]
	[Register(typeof(MobileBigDomainMessageDispatcherFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Dispatchers.IBigDomainMessageDispatcherFactory))]
	[Register(typeof(AlgoNameFilter),Scope.SingleInstance, typeof(Mobile.AlgoModel.Filter.IAlgoNameFilter))]
	[Register(typeof(IndicatorDataSeriesFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Indicators.IIndicatorDataSeriesFactory))]
	[Register(typeof(SynchronizeIndicatorLineStylesUIThreadServiceFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Indicators.ISynchronizeIndicatorLineStylesUIThreadServiceFactory))]
	[Register(typeof(SynchronizeIndicatorParameterValuesUIThreadServiceFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Indicators.ISynchronizeIndicatorParameterValuesUIThreadServiceFactory))]
	[Register(typeof(IndicatorRegistry),Scope.SingleInstance, typeof(Mobile.AlgoModel.Metadata.IIndicatorRegistry))]
	[Register(typeof(MainThreadIndicatorInstanceFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.Metadata.IMainThreadIndicatorInstanceFactory))]
	[Register(typeof(MetadataProvider),Scope.SingleInstance, typeof(Mobile.AlgoModel.Metadata.IMetadataProvider))]
	[Register(typeof(MobileAlgoActivator),Scope.SingleInstance, typeof(Mobile.AlgoModel.Metadata.IAlgoActivator))]
	[Register(typeof(DataSeriesNameProvider),Scope.SingleInstance, typeof(Mobile.AlgoModel.Series.IDataSeriesNameProvider))]
	[Register(typeof(BigSymbolProvider),Scope.SingleInstance, typeof(Mobile.AlgoModel.SymbolsApi.Big.IBigSymbolProvider))]
	[Register(typeof(BigSymbolsController),Scope.InstancePerDependency, typeof(Mobile.AlgoModel.SymbolsApi.Big.IBigSymbolsController))]
	[Register(typeof(BigSymbolSettingsController),Scope.InstancePerDependency, typeof(Mobile.AlgoModel.SymbolsApi.Big.IBigSymbolSettingsController))]
	[Register(typeof(BigSymbolSubscription),Scope.InstancePerDependency, typeof(Mobile.AlgoModel.SymbolsApi.Big.IBigSymbolSubscription))]
	[Register(typeof(BigSymbolSubscriptionController),Scope.InstancePerDependency, typeof(Mobile.AlgoModel.SymbolsApi.Big.IBigSymbolSubscriptionController))]
	[Register(typeof(ExchangeRateProvider),Scope.InstancePerDependency, typeof(Mobile.AlgoModel.SymbolsApi.Big.IExchangeRateProvider))]
	[Register(typeof(MobileBigSymbolPromiseFactory),Scope.SingleInstance, typeof(Mobile.AlgoModel.SymbolsApi.Big.IBigSymbolPromiseFactory))]
	public sealed class GeneratedAssemblyModule
	{
	}
}
