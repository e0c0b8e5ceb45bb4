/*
 * Builds a check-box tree group from filter options, handing it the UI thread dispatcher and the
 * command factory.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

[Export(typeof(IFilterGroupViewModelFactory))]
public class FilterGroupViewModelFactory : IFilterGroupViewModelFactory
{
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;

    public FilterGroupViewModelFactory(IUIThreadDispatcher uiThreadDispatcher, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _uiThreadDispatcher = uiThreadDispatcher;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    /// <summary>
    /// Every filter option is a simple check box (FilterOption), so the group toggles them alike.
    /// </summary>
    public ICheckBoxTreeGroupViewModel Create(string title, IReadOnlyList<IFilterOption> items)
    {
        // Cast throws InvalidCastException for any option that isn't an
        // ISimpleCheckBoxTreeItemViewModel. ToArray gives the group its own array, so later
        // changes to the caller's list don't reach it.
        return new CheckBoxTreeGroupViewModel(title, items.Cast<ISimpleCheckBoxTreeItemViewModel>().ToArray(),
            _uiThreadDispatcher, _mobileRelayCommandFactory);
    }
}
