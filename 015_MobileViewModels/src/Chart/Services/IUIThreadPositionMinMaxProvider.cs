using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IUIThreadPositionMinMaxProvider : IDisposable
{
    MinMax? GetLastKnownMinMax();
}
