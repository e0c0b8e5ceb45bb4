using System;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

/// <summary>
/// A level of a drawing (Fibonacci, pitchfork) in the levels list: shown or hidden, at Percentage.
/// </summary>
public interface IDrawingLevelViewModel : IViewModel, IDisposable
{
    bool IsDisplayed { get; set; }

    double Percentage { get; set; }
}
