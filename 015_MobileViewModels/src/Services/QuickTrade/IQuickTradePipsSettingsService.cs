namespace Mobile.ViewModels.Services.QuickTrade
{
    /// <summary>
    /// A stored quick-trade protection: whether it is on and its distance in pips.
    /// </summary>
    public interface IQuickTradePipsSettingsService
    {
        bool IsEnabled { get; set; }

        decimal Pips { get; set; }
    }
}
