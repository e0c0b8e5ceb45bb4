using System;

namespace Mobile.ViewModels.Chart.Trades.Positions;

public interface IChartPositionViewModel
{
    void HandleLongTap();
}
