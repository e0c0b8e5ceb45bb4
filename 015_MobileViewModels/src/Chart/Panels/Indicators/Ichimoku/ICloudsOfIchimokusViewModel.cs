using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    /// <summary>
    /// The clouds of every Ichimoku indicator on a panel.
    /// </summary>
    public interface ICloudsOfIchimokusViewModel : IDisposable
    {
        IReadOnlyList<IIchimokuCloudsViewModel> Clouds { get; }

        event Action CloudsChanged;
    }
}
