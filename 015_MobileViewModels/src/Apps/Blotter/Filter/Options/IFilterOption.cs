using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

/// <summary>
/// One check box of the blotter filter: an account, or a symbol of a news source. Toggling it edits the mutable filter.
/// </summary>
public interface IFilterOption : ICheckBoxTreeItemViewModel
{
}
