namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;

/// <summary>
/// One recently used indicator: its name and when it was last added, in Unix milliseconds.
/// </summary>
public class RecentlyUsedIndicatorParamsMemento
{
    public string Name { get; set; } = string.Empty;

    public long Timestamp { get; set; }
}
