/*
 * A settings row for a drawing's levels whose ClickCommand is a navigation command, so tapping it
 * moves to another screen instead of editing in place.
 */
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands.Navigation;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

public interface IDrawingLevelsParameterViewModel : IParameterViewModel, INotifyPropertyChanged
{
    INavigationCommand ClickCommand { get; }
}
