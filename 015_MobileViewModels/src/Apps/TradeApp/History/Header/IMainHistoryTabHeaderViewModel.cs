namespace Mobile.ViewModels.Apps.TradeApp.History.Header
{
    /// <summary>
    /// The header of the main trade history tab.
    /// </summary>
    public interface IMainHistoryTabHeaderViewModel : IHistoryTabHeaderViewModelBase
    {
    }
}
