using Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics;

namespace Mobile.ViewModels.Apps.CopyApp.TradeStatistics;

/// <summary>
/// The trading statistics of an investment or a strategy: the rows of the server's statistics table.
/// </summary>
public interface ICopyTradeStatisticViewModel : IServerTradeStatisticsViewModel
{
}
