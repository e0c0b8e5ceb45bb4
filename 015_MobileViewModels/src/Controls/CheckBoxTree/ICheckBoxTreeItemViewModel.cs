/*
 * Tree item that can be flagged, from outside, as the first in its group.
 */
namespace Mobile.ViewModels.Controls.CheckBoxTree;

public interface ICheckBoxTreeItemViewModel : ICheckBoxTreeViewModel
{
    bool IsFirstInGroup { get; set; }
}
