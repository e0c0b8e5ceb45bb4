using System.Collections.Generic;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.DataManager;

namespace Mobile.AlgoModel.Metadata;

/// <summary>
/// What a main-thread indicator instance is made from: its unique name, the symbol and data it
/// runs on, the indicator type and the parameter values chosen for it.
/// </summary>
public sealed record MainThreadIndicatorInstanceParameters(
    string UniqueIndicatorName,
    string SymbolName,
    IMainThreadDataManager MainThreadDataManager,
    IIndicatorMetadata IndicatorMetadata,
    Dictionary<string, object> InstanceParameters,
    IChartFramePeriodContext ChartFramePeriodContext);
