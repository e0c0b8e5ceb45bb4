namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IChartPendingOrderPrototypeViewModel
{
    void HandleLongTap();
}
