/*
 * Marks a bindable object that exposes a floating action button view model.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.ActionButton.Floating;

public interface IFloatingActionButtonOwner : INotifyPropertyChanged
{
    IActionButtonViewModel FloatingActionButtonViewModel { get; }
}
