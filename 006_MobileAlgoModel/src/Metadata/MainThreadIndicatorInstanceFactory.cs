/*
 * Builds MainThreadIndicatorInstance objects for the container. It joins the per-call values in
 * MainThreadIndicatorInstanceParameters with three shared services that it receives once in its
 * constructor. Every instance created by one factory shares the same name provider, series factory
 * and controller factory.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Controllers.Indicators;
using Mobile.AlgoModel.Indicators;
using Mobile.AlgoModel.Series;

namespace Mobile.AlgoModel.Metadata;

[Export(default(InstanceKind), typeof(IMainThreadIndicatorInstanceFactory))]
public class MainThreadIndicatorInstanceFactory : IMainThreadIndicatorInstanceFactory
{
    private readonly Func<MobileBigIndicatorControllerParameters, IBigIndicatorController> _bigIndicatorControllerFactory;
    private readonly IDataSeriesNameProvider _dataSeriesNameProvider;
    private readonly IIndicatorDataSeriesFactory _indicatorDataSeriesFactory;

    public MainThreadIndicatorInstanceFactory(IDataSeriesNameProvider dataSeriesNameProvider, IIndicatorDataSeriesFactory indicatorDataSeriesFactory, Func<MobileBigIndicatorControllerParameters, IBigIndicatorController> bigIndicatorControllerFactory)
    {
        // The factory itself must be constructed on the main thread.
        ThreadAssert.IsMain();
        _dataSeriesNameProvider = dataSeriesNameProvider;
        _indicatorDataSeriesFactory = indicatorDataSeriesFactory;
        _bigIndicatorControllerFactory = bigIndicatorControllerFactory;
    }

    public IMainThreadIndicatorInstance Create(MainThreadIndicatorInstanceParameters parameters)
    {
        // The returned instance is already activated and has tried to build its controller,
        // because the MainThreadIndicatorInstance constructor does both.
        return new MainThreadIndicatorInstance(parameters.UniqueIndicatorName, 
            parameters.SymbolName, 
            parameters.MainThreadDataManager, 
            parameters.IndicatorMetadata, 
            parameters.InstanceParameters, 
            parameters.ChartFramePeriodContext,
            _dataSeriesNameProvider,
            _indicatorDataSeriesFactory,
            _bigIndicatorControllerFactory);
    }
}
