namespace Mobile.ViewModels.Services.QuickTrade
{
    /// <summary>
    /// How a tap on a trade button is turned into a trade. Stored by its integer value
    /// (QuickTradeServiceMementoMap), so the numbers must not change.
    /// </summary>
    public enum QuickTradeMode
    {
        SingleTapWithConfirmation = 0,
        SingleTap = 1,
        DoubleTap = 2
    }
}
