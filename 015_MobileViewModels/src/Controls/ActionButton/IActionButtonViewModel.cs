/*
 * Describes an action button with visibility, a command, a type and a caption; RefreshIsVisible
 * asks it to recompute IsVisible on demand.
 */
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Controls.ActionButton;

public interface IActionButtonViewModel : IViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    bool IsVisible { get; }

    IMobileCommand Command { get; }

    ActionButtonType ButtonType { get; }
    string GetCaption();
    void RefreshIsVisible();
}
