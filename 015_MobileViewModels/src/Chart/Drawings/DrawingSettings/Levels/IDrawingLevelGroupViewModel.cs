/*
 * A header entry of a level list; because it is also an IDrawingLevelViewModel, it can sit in the
 * same list as the levels.
 */
using Core.Container;
using Mobile.ViewModels.Base;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

public interface IDrawingLevelGroupViewModel : IViewModel, INotifyPropertyChanged, IDisposable, IDrawingLevelViewModel
{
    string Header { get; }
}
