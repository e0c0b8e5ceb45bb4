namespace Core.GuiSettings.Model.ChartSettings;

/// <summary>
/// What a new chart shows by default. A null flag means the broker leaves it to the app.
/// </summary>
public class DefaultChartSettings
{
    public bool? ShowAskPriceLine { get; set; }

    public bool? ShowBidPriceLine { get; set; }

    public bool? ShowOrders { get; set; }

    public bool? ShowPositions { get; set; }

    public bool? ShowPeriodSeparators { get; set; }

    public bool? ShowGrid { get; set; }
}
