/*
 * Carries the outcome of a chart-source load back to the source that asked for it. A success holds
 * the loaded data, whether older history remains and an optional live bar. A failure holds only an
 * error type and leaves data, live bar and HasMoreData at null and false. The constructor is
 * protected, so instances come only from the static factories. The GetSymbolError overload turns a
 * failed symbol lookup into one of the chart error types.
 */
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource;

/// <summary>
/// Outcome of a chart-source load: the loaded data and live bar on success, the error otherwise.
/// </summary>
public class ChartSourcePromiseResult : PromiseResult
{
    protected ChartSourcePromiseResult(bool succeed, IChartSourceData loadedData, TrendBar liveTrendBar,
        bool hasMoreData, ChartSourceErrorType? error)
        : base(succeed)
    {
        LoadedData = loadedData;
        LiveTrendBar = liveTrendBar;
        HasMoreData = hasMoreData;
        Error = error;
    }

    public IChartSourceData LoadedData { get; }

    public TrendBar LiveTrendBar { get; }

    public bool HasMoreData { get; }

    public ChartSourceErrorType? Error { get; }

    public static ChartSourcePromiseResult CreateSuccess(IChartSourceData data, bool hasMoreData = true,
        TrendBar liveTrendBar = null)
    {
        return new ChartSourcePromiseResult(true, data, liveTrendBar, hasMoreData, null);
    }

    public static ChartSourcePromiseResult CreateFailed(ChartSourceErrorType error)
    {
        return new ChartSourcePromiseResult(false, null, null, false, error);
    }

    public static ChartSourcePromiseResult CreateFailed(GetSymbolError? error)
    {
        // SymbolNotFound keeps its meaning, a null error maps to Unknown, and any other symbol
        // error becomes InternalError.
        return CreateFailed(error switch
        {
            GetSymbolError.SymbolNotFound => ChartSourceErrorType.SymbolNotFound,
            null => ChartSourceErrorType.Unknown,
            _ => ChartSourceErrorType.InternalError
        });
    }

    public override string ToString()
    {
        return Succeed
            ? $"Succeed: True, Count: {LoadedData?.Count}, HasMoreData: {HasMoreData}"
            : $"Succeed: False, Error: {Error}";
    }
}
