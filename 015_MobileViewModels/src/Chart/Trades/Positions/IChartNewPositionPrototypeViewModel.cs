using System;

namespace Mobile.ViewModels.Chart.Trades.Positions;

public interface IChartNewPositionPrototypeViewModel
{
    void HandleLongTap();
}
