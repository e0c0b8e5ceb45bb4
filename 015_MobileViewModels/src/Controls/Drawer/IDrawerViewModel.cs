/*
 * Drawer view model exposing whether the main menu is shown.
 */
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Controls.Drawer;

public interface IDrawerViewModel : 
    IViewModel,
    INotifyPropertyChanged, 
    IDisposable
{
    bool ShowMainMenu { get; }
}
