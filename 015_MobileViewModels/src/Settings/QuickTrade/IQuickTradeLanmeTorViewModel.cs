using Mobile.ViewModels.Controls.Base;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    /// <summary>
    /// The take-profit editor of the quick-trade settings; its values are the stored quick-trade
    /// take-profit settings.
    /// </summary>
    public interface IQuickTradeLanmeTorViewModel : IProtectionViewModel
    {
    }
}
