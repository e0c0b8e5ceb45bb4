using System.Collections.Generic;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

/// <summary>
/// Groups filter options under a title, with select-all and deselect-all.
/// </summary>
public interface IFilterGroupViewModelFactory
{
    ICheckBoxTreeGroupViewModel Create(string title, IReadOnlyList<IFilterOption> items);
}
