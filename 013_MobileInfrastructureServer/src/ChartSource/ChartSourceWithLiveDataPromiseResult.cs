/*
 * Holds the outcome of a bars history request whose reply also returns a live item of type T. The
 * range source reads that item as its live bar and the renko source as its starting quote. Unlike
 * ChartSourcePromiseResult, hasMoreData defaults to false here. A failure carries null data,
 * default(T) and false. The constructor is private, so the two static factories are the only way
 * to build one.
 */
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.ChartSource;

/// <summary>
/// Outcome of a history request whose reply also carries the live item (bar or quote) of type T.
/// </summary>
public class ChartSourceWithLiveDataPromiseResult<T> : PromiseResult
{
    private ChartSourceWithLiveDataPromiseResult(bool succeed, TrendBarsSourceData data, T liveData,
        bool hasMoreData, ChartSourceErrorType? error)
        : base(succeed)
    {
        Data = data;
        LiveData = liveData;
        HasMoreData = hasMoreData;
        Error = error;
    }

    public TrendBarsSourceData Data { get; }

    public T LiveData { get; }

    public bool HasMoreData { get; }

    public ChartSourceErrorType? Error { get; }

    public static ChartSourceWithLiveDataPromiseResult<T> CreateSuccess(TrendBarsSourceData data,
        T liveData = default, bool hasMoreData = false)
    {
        return new ChartSourceWithLiveDataPromiseResult<T>(true, data, liveData, hasMoreData, null);
    }

    public static ChartSourceWithLiveDataPromiseResult<T> CreateFail(ChartSourceErrorType error)
    {
        return new ChartSourceWithLiveDataPromiseResult<T>(false, null, default, false, error);
    }

    public override string ToString()
    {
        return Succeed
            ? $"Succeed: True, Count: {Data?.Count}, HasMoreData: {HasMoreData}"
            : $"Succeed: False, Error: {Error}";
    }
}
