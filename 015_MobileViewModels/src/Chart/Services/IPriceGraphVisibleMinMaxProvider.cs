using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IPriceGraphVisibleMinMaxProvider
{
    MinMax? Calculate(ChartXCoordinate xCoordinate, int maxVisibleIndex);
}
