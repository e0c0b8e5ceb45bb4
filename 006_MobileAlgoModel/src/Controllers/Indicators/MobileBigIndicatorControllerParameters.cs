using System.Collections.Generic;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.Controllers.Indicators;

/// <summary>
/// What an indicator controller runs: the indicator type on a symbol and frame period, the bars
/// of the data manager, the parameter values (series given by identity) and the series its lines
/// are written to.
/// </summary>
public sealed record MobileBigIndicatorControllerParameters(
    string SymbolName,
    ChartFramePeriod ChartFramePeriod,
    IIndicatorMetadata IndicatorMetadata,
    IMainThreadDataManager DataManager,
    Dictionary<string, object> ParameterValues,
    IList<IndicatorDataSeries> IndicatorDataSeries);
