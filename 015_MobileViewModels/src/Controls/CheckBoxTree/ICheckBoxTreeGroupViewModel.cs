/*
 * Group node in a check-box tree with a title, child items in a UI-thread collection, an updating
 * flag, and commands to toggle, select all or deselect all.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Controls.CheckBoxTree;

public interface ICheckBoxTreeGroupViewModel : ICheckBoxTreeViewModel,
    IViewModel
{
    string Title { get; }
    bool IsUpdating { get; }
    UIThreadCollection<ICheckBoxTreeItemViewModel> Items { get; }
    /// <summary>
    /// Because this is a nullable bool, null is a third state alongside true and false.
    /// </summary>
    bool? IsChecked { get; }
    IMobileCommand ToggleIsCheckedCommand { get; }
    IMobileCommand SelectAllCommand { get; }
    IMobileCommand DeselectAllCommand { get; }
}
