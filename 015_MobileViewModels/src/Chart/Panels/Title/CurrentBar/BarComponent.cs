namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    /// <summary>
    /// One value of a bar as shown in the panel title.
    /// </summary>
    public enum BarComponent
    {
        Open,
        High,
        Low,
        Close,
        TickVolume
    }
}
