/*
 * Binds the alert panel: visibility, the current title and optional icon, a HasIcon flag for the
 * view, and a command that hides the alert.
 */
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.Controls.Alerts;

public interface IAlertsPanelViewModel : INotifyPropertyChanged,
    IDisposable
{
    bool IsVisible { get; }
    string Title { get; }
    AlertMessageIcon? Icon { get; }
    bool HasIcon { get; }
    IMobileCommand HideAlertCommand { get; }
}
