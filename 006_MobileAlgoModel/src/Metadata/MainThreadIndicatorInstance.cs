/*
 * Keeps one indicator's controller and its output data series alive on the main thread for as long
 * as the instance is activated. The constructor stores the parameters and then activates, which
 * subscribes to frame-period and data-manager events and builds the first controller. Each event
 * or parameter change throws the current controller away and builds a new one from the current
 * parameters, frame period and data manager. Before each build, the data series list is brought in
 * line with the metadata lines. Dispose unsubscribes the events and drops the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Controllers.Indicators;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Indicators;
using Mobile.AlgoModel.Series;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.AlgoModel.Metadata;

public sealed class MainThreadIndicatorInstance : MemoryTrackingObject, IMainThreadIndicatorInstance
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MainThreadIndicatorInstance));
    private readonly AlgoParameters _algoParameters;
    private readonly IChartFramePeriodContext _chartFramePeriodContext;
    private readonly IDataSeriesNameProvider _dataSeriesNameProvider;
    private readonly IIndicatorDataSeriesFactory _indicatorDataSeriesFactory;
    private readonly IIndicatorMetadata _indicatorMetadata;
    private readonly Func<MobileBigIndicatorControllerParameters, IBigIndicatorController> _mobileBigIndicatorControllerFactory;
    private readonly string _symbolName;
    /// <summary>
    /// Null while deactivated, after a failed creation, or between a historical-data reset and the
    /// next rebuild.
    /// </summary>
    private IBigIndicatorController? _bigIndicatorController;
    
    public MainThreadIndicatorInstance(string uniqueName, string symbolName, IMainThreadDataManager dataManager, IIndicatorMetadata indicatorMetadata, Dictionary<string, object> parameterValues, IChartFramePeriodContext chartFramePeriodContext, IDataSeriesNameProvider dataSeriesNameProvider, IIndicatorDataSeriesFactory indicatorDataSeriesFactory, Func<MobileBigIndicatorControllerParameters, IBigIndicatorController> mobileBigIndicatorControllerFactory)
    {
        _dataSeriesNameProvider = dataSeriesNameProvider;
        _indicatorDataSeriesFactory = indicatorDataSeriesFactory;
        DataSeries = new List<IndicatorDataSeries>();
        _algoParameters = new AlgoParameters(indicatorMetadata);
        UpdateIndicatorDataSeries();
        UniqueName = uniqueName;
        _symbolName = symbolName;
        _indicatorMetadata = indicatorMetadata;
        _mobileBigIndicatorControllerFactory = mobileBigIndicatorControllerFactory;
        _chartFramePeriodContext = chartFramePeriodContext;
        // IsActivated is still false here, so this only stores the values; the controller is built
        // once by InternalActivate below.
        ModifyParameters(parameterValues);
        InternalActivate(dataManager);
    }
    
    private bool IsActivated => DataManager != null;
    private IMainThreadDataManager? DataManager { get; set; }
    private string UniqueName { get; }
    public IList<IndicatorDataSeries> DataSeries { get; private set; }

    public void ModifyParameters(IReadOnlyDictionary<string, object> parameterValues)
    {
        // A caller's Dictionary is reused directly, and any other read-only dictionary is copied
        // first, because the private overload needs a Dictionary.
        if (parameterValues is Dictionary<string, object> modifyableDictionary)
            ModifyParameters(modifyableDictionary);
        else
            ModifyParameters(parameterValues.ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
    }

    private void OnChartFramePeriodUpdatedInMainThread()
    {
        if (IsActivated)
            RecreateController();
    }

    private void ModifyParameters(Dictionary<string, object> parameterValues)
    {
        ThreadAssert.IsMain();
        // Identical values return early, so re-applying the same parameters does not dispose and
        // rebuild a working controller.
        if (_algoParameters.AreParametersSame(parameterValues))
            return;
        _algoParameters.SetParameterValues(parameterValues);
        if (IsActivated)
            RecreateController();
    }

    private void InternalActivate(IMainThreadDataManager dataManager)
    {
        // Activation needs a name because series names and series creation both depend on
        // UniqueName.
        if (string.IsNullOrEmpty(UniqueName))
            throw new InvalidOperationException();
        // DataManager must be set before RecreateController, since its IsActivated check would
        // otherwise return without building anything.
        DataManager = dataManager;
        _chartFramePeriodContext.UpdatedInMainThread += OnChartFramePeriodUpdatedInMainThread;
        DataManager.AllDataSeriesChanged += DataManagerOnAllDataSeriesChanged;
        DataManager.BeforeHistoricalDataChanged += DataManagerOnBeforeHistoricalDataChanged;
        RecreateController();
    }

    private void InternalDeactivate()
    {
        // The controller is disposed even when not activated, so a controller left over from an
        // earlier failure is still released.
        DisposeController();
        if (!IsActivated)
            return;
        _chartFramePeriodContext.UpdatedInMainThread -= OnChartFramePeriodUpdatedInMainThread;
        DataManager!.AllDataSeriesChanged -= DataManagerOnAllDataSeriesChanged;
        DataManager.BeforeHistoricalDataChanged -= DataManagerOnBeforeHistoricalDataChanged;
        DataManager = null;
    }

    private void RecreateController()
    {
        DisposeController();
        if (!IsActivated)  // for rare case when deactivation happens between `if` in callback, and call to this function
            return;
        try
        {
            // The series are refreshed before the controller is built, because the controller
            // parameters take the DataSeries list as it is after this call.
            UpdateIndicatorDataSeries();
            _bigIndicatorController = CreateIndicatorController();
        }
        catch (Exception e)
        {
            // A failure during either the series update or the factory call is logged, and the
            // instance stays activated with no controller until the next event or parameter change
            // triggers another attempt.
            OnControllerInstanceCreationFailed(e);
        }
    }

    private void OnControllerInstanceCreationFailed(Exception exception)
    {
        _logger.Error(exception, "Can not create Indicator instance", false);
        DisposeController();
    }

    private void DataManagerOnBeforeHistoricalDataChanged()
    {
        // Only disposes here; nothing is rebuilt until a later data-series change, frame-period
        // update or parameter change calls RecreateController.
        DisposeController();
    }

    private void DataManagerOnAllDataSeriesChanged()
    {
        if (IsActivated)
            RecreateController();
    }
    
    private IBigIndicatorController CreateIndicatorController()
    {
        var parameters = new MobileBigIndicatorControllerParameters(
            _symbolName,
            _chartFramePeriodContext.ChartFramePeriod,
            _indicatorMetadata,
            DataManager!,
            _algoParameters.GetControllerParameters(DataManager!),
            DataSeries
        );
        return _mobileBigIndicatorControllerFactory(parameters);
    }

    private void DisposeController()
    {
        if (_bigIndicatorController == null)
            return;
        _bigIndicatorController.Dispose();
        _bigIndicatorController = null;
    }

    public void Dispose()
    {
        ThreadAssert.IsMain();
        if (IsActivated)
            InternalDeactivate();
    }

    private void UpdateIndicatorDataSeries()
    {
        if (string.IsNullOrEmpty(UniqueName))
            return;
        var indicatorMetadata = _indicatorMetadata;
        // The update works on a copy and assigns it back at the end, so the existing list object
        // is replaced rather than edited in place.
        var indicatorDataSeries = DataSeries.ToList();

        // This keeps the series that match no metadata line, and those are the ones removed. For
        // example, lines A and B with existing series A and C remove C and then create B, giving A
        // and B. The existing A object is kept.
        var actualDataSeries = indicatorDataSeries.Where(series =>
                indicatorMetadata.Lines.All(metadata => !MetadataEquals(series, metadata, indicatorMetadata)))
            .ToArray();
        foreach (var series in actualDataSeries)
        {
            indicatorDataSeries.Remove(series);
            _logger.Info($"DataSeries {series.Name} removed from {indicatorMetadata.Name}");
        }
        
        var missingDataSeries = indicatorMetadata.Lines
            .Where(line => indicatorDataSeries.All(series => !MetadataEquals(series, line, indicatorMetadata)))
            .Select(line => CreateIndicatorDataSeries(line, indicatorMetadata))
            .ToArray();
        foreach (var series in missingDataSeries)
        {
            indicatorDataSeries.Add(series);
            _logger.Info($"DataSeries {series.Name} added to {indicatorMetadata.Name}");
        }

        DataSeries = indicatorDataSeries;
    }

    private bool MetadataEquals(IndicatorDataSeries series, LineMetadata line, IIndicatorMetadata indicatorMetadata)
    {
        // A series matches a line only when both its line type and its provider-generated name
        // agree.
        return series.LineType == line.Type && series.Name == GetDataSeriesName(line.Type, indicatorMetadata);
    }

    private IndicatorDataSeries CreateIndicatorDataSeries(LineMetadata lineMetadata, IIndicatorMetadata indicatorMetadata)
    {
        // New series are created for the main thread and carry this instance's UniqueName.
        return _indicatorDataSeriesFactory.Create(lineMetadata, indicatorMetadata, UniqueName, ThreadKind.Main);
    }
    
    private string GetDataSeriesName(string lineType, IIndicatorMetadata indicatorMetadata)
    {
        var lineName = indicatorMetadata.Lines.Count();
        return _dataSeriesNameProvider.GetDataSeriesName(lineType, UniqueName, lineName);
    }
}
