using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages.Initialization;
using Mobile.AlgoModel.Metadata;
using Mobile.AlgoModel.SymbolsApi.Big;
using Mobile.AlgoModel.SymbolsApi.Small;

namespace Mobile.AlgoModel.Controllers.Indicators;

/// <summary>
/// Runs one indicator instance on an algo thread of its own. The main-thread side (the big
/// dispatcher) serves the bars and symbols and receives the computed lines; the algo thread (the
/// small dispatcher) builds the indicator when asked and recalculates it after each live bar or
/// quote. Dispose stops the algo thread, which releases the indicator there.
/// </summary>
[Export(InstanceKind.Transient, typeof(IBigIndicatorController))]
public sealed class MobileBigIndicatorController : IBigIndicatorController
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MobileBigIndicatorController));

    private readonly IMessageDispatcher _bigMessageDispatcher;
    private readonly IBigSymbolsController _bigSymbolsController;
    private readonly IMobileChartSeriesController _chartSeriesController;
    private readonly IMainThreadDataManager _dataManager;
    private readonly IMessageDispatcher _smallMessageDispatcher;
    private readonly SmallIndicatorController _smallIndicatorController;
    private bool _isDisposed;

    public MobileBigIndicatorController(MobileBigIndicatorControllerParameters parameters,
        IBigDomainMessageDispatcherFactory messageDispatcherFactory,
        IMobileChartSeriesControllerFactory chartSeriesControllerFactory,
        Func<IMessageDispatcher, IBigSymbolsController> bigSymbolsControllerFactory,
        IAlgoActivator algoActivator)
    {
        ThreadAssert.IsMain();

        _dataManager = parameters.DataManager;

        _bigMessageDispatcher = messageDispatcherFactory.CreateBigMessageDispatcher();
        _smallMessageDispatcher = messageDispatcherFactory.CreateSmallMessageDispatcher($"Indicator {parameters.IndicatorMetadata.Name} {parameters.SymbolName}");
        _bigMessageDispatcher.Join(_smallMessageDispatcher);

        // The series controller subscribes to the data manager before this controller, so a live
        // bar reaches the algo thread before the request to recalculate.
        _chartSeriesController = chartSeriesControllerFactory.Create(parameters.SymbolName,
            parameters.ChartFramePeriod,
            parameters.DataManager,
            _bigMessageDispatcher,
            parameters.IndicatorDataSeries);
        _bigSymbolsController = bigSymbolsControllerFactory(_bigMessageDispatcher);

        _smallIndicatorController = new SmallIndicatorController(parameters.IndicatorMetadata,
            parameters.SymbolName,
            parameters.ChartFramePeriod,
            parameters.ParameterValues,
            _smallMessageDispatcher,
            algoActivator);
        _smallMessageDispatcher.StopRequested += OnSmallStopRequested;

        _dataManager.SingleItemChanged += OnSingleItemChanged;
        _bigSymbolsController.Tick += RequestCalculation;

        _bigMessageDispatcher.SendMessage(new InitializeSmallIndicatorMessage());
        RequestCalculation();
    }

    public void Dispose()
    {
        ThreadAssert.IsMain();

        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        _dataManager.SingleItemChanged -= OnSingleItemChanged;
        _bigSymbolsController.Tick -= RequestCalculation;
        _bigSymbolsController.Dispose();
        _chartSeriesController.Dispose();

        // The algo thread handles what it has queued, then releases the indicator on its own
        // thread (StopRequested) and ends.
        _smallMessageDispatcher.Dispose();
        _bigMessageDispatcher.Dispose();
    }

    private void OnSingleItemChanged(SingleItemChangedEventArgs args)
    {
        RequestCalculation();
    }

    private void RequestCalculation()
    {
        if (_isDisposed)
        {
            return;
        }

        _bigMessageDispatcher.SendMessage(new CalculateIndicatorMessage());
    }

    private void OnSmallStopRequested()
    {
        _smallMessageDispatcher.StopRequested -= OnSmallStopRequested;

        try
        {
            _smallIndicatorController.Dispose();
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Can not release the indicator");
        }
    }
}
