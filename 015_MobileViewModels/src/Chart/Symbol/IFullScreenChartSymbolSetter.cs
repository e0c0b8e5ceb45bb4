/*
 * Declares the write side, taking a symbol name that may be null.
 */
namespace Mobile.ViewModels.Chart.Symbol
{
    public interface IFullScreenChartSymbolSetter
    {
        void SetSymbolName(string? name);
    }
}
