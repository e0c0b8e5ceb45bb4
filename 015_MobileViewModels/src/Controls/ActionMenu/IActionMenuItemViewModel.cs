/*
 * Describes one action menu entry with a caption, subtitle and command; visibility is exposed both
 * as a property and as IsVisibleChanged, an event without arguments.
 */
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Controls.ActionMenu;

public interface IActionMenuItemViewModel : IViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    string Caption { get; }

    string Subtitle { get; }

    IMobileCommand Command { get; }

    bool IsVisible { get; }

    event Action IsVisibleChanged;
}
