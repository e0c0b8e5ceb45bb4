/*
 * Overview timing for a symbol, started asynchronously by name and stopped synchronously.
 */
namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface ISymbolOverviewMeasure
{
    Task StartInMainThread(string symbolName);
    void StopInUiThread();
}
