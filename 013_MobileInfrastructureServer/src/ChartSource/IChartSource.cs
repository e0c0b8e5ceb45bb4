using System;
using System.Threading.Tasks;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;

namespace Mobile.Infrastructure.Server.ChartSource
{
    /// <summary>
    /// A shared chart data source for one symbol and period. Consumers hold tokens; when the last
    /// token is revoked, TokensRevoked fires so the owner can dispose the source.
    /// </summary>
    public interface IChartSource : IDisposable
    {
        event Action IsLoadingChanged;
        event Action InitialLoaded;
        event Action ErrorHandled;
        event Action<int> HistoryLoaded;
        event Action<int, bool> LiveDataUpdated;
        event Action<IChartSource> TokensRevoked;

        string SymbolName { get; }
        ChartFramePeriod FramePeriod { get; }
        bool IsLoading { get; }
        bool IsInitialLoaded { get; }
        ChartSourceErrorType? Error { get; }
        bool HasMoreHistory { get; }
        int Count { get; }
        bool HasActiveTokens { get; }

        Task Initialize();
        void LoadHistoryAsync();
        void InvokeCommand(IChartSourceCommand command);

        IChartSourceToken CreateToken();
        void RevokeToken(IChartSourceToken token);
    }
}
