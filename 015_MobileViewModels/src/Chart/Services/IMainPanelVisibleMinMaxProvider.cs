using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IMainPanelVisibleMinMaxProvider : IDisposable
{
    MinMax? Calculate();
}
