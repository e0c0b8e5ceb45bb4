namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IChartPendingOrderViewModel
{
    void HandleLongTap();
}
