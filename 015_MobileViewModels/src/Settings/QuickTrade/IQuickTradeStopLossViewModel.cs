using Mobile.ViewModels.Controls.Base.StopLoss;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    /// <summary>
    /// The stop-loss editor of the quick-trade settings, with trailing mode and trigger method;
    /// its values are the stored quick-trade stop-loss settings.
    /// </summary>
    public interface IQuickTradeStopLossViewModel : IStopLossViewModel
    {
    }
}
