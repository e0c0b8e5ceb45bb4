/*
 * Leaf tree item with a title, a two-state IsChecked and a command that toggles it.
 */
using Core.Binding.Core;

namespace Mobile.ViewModels.Controls.CheckBoxTree;

public interface ISimpleCheckBoxTreeItemViewModel : ICheckBoxTreeItemViewModel
{
    string Title { get; }
    bool IsChecked { get; }
    IMobileCommand ToggleIsCheckedCommand { get; }
}
