using Core.Binding.Core;
using Mobile.Domain.CId.Account;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Mobile.ViewModels.Instrumentation.Collections;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Grouping;

/// <summary>
/// Grouping element of a parent account for group view
/// </summary>
public interface IExpandableParentAccountViewModel : IExpandableGroup<IFollowerViewModel>, INotifyPropertyChanged
{
    /// <summary>
    /// Gets name of the account
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets view model of the account
    /// </summary>
    IParentAccountSelectorItemViewModel AccountViewModel { get; }

    /// <summary>
    /// Gets command for setting value of the <see cref="IExpandableGroup.IsExpanded"/> property.
    /// </summary>
    IMobileCommand ToggleIsExpandedCommand { get; }
}
