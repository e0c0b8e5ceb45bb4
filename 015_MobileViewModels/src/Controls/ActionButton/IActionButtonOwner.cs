/*
 * Marks a bindable object that exposes an action button view model.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.ActionButton;

public interface IActionButtonOwner : INotifyPropertyChanged
{
    IActionButtonViewModel ActionButtonViewModel { get; }
}
