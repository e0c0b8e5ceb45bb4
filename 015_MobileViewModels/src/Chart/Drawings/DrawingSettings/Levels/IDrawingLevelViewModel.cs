using System;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

/// <summary>
/// A row of a drawing's levels list (Fibonacci, pitchfork): a group header
/// (IDrawingLevelGroupViewModel) or a level (IExtendedDrawingLevelViewModel).
/// </summary>
public interface IDrawingLevelViewModel : IViewModel, IDisposable
{
}
