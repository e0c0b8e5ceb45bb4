using System;

namespace Mobile.ViewModels.Chart.Controllers;

public interface ICrosshairPanelController : IDisposable
{
    void OnDateTimeTransformationChanged();
    void OnYTransformationChanged();
}
