/*
 * Bottom sheet listing the reasons a user can report a plugin for. The list is empty after
 * construction and is filled in InitializeAsync from the provider for the passed plugin. A
 * property change notice then makes the view rebind. Disposing the sheet disposes every reason
 * item it holds.
 */
using Core.Container;
using Mobile.Domain.Plugin;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Plugins.ReportPlugin;

[Export(typeof(IPluginReportBottomSheetViewModel))]
[Export(typeof(PluginReportBottomSheetViewModel))]
public sealed class PluginReportBottomSheetViewModel : BottomSheetViewModelBase, IPluginReportBottomSheetViewModel, IInitializableViewModel
{
    private readonly IPluginReportReasonListProvider _pluginReportReasonListProvider;
    private IPluginInfo _pluginInfo;
    private List<IPluginReportReasonListItemViewModel> _reportReasonItems;

    public PluginReportBottomSheetViewModel(
        INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory,
        IPluginReportReasonListProvider pluginReportReasonListProvider)
        : base(navigationService, navigationCommandFactory)
    {
        _pluginReportReasonListProvider = pluginReportReasonListProvider;
        // Starting with an empty list lets ReportReasonItems and Dispose work even when
        // initialization never receives a plugin.
        _reportReasonItems = [];
    }

    public override string Title => MobileStrings.ReportContentToModerators;
    public override string AnalyticScreenId => "Plugin Report Bottom Sheet";
    public bool IsSecondInitializationAllowed => false;

    public IEnumerable<IPluginReportReasonListItemViewModel> ReportReasonItems => _reportReasonItems;

    public Task InitializeAsync(object parameter)
    {
        // Any other parameter, including null, leaves the list as it was, and the call still
        // completes.
        if (parameter is IPluginInfo pluginInfo)
        {
            _pluginInfo = pluginInfo;
            // ToList enumerates the provider's lazy sequence once. The items shown are then the
            // same instances disposed later, whereas enumerating again would create new items.
            _reportReasonItems = _pluginReportReasonListProvider.GetReasonItems(_pluginInfo).ToList();

            RaisePropertyChanged(nameof(ReportReasonItems));
        }

        return Task.CompletedTask;
    }

    public override void Dispose()
    {
        base.Dispose();
        // Items are disposed after the base disposal and then cleared, so a second Dispose finds
        // nothing left to dispose.
        _reportReasonItems.ForEach(item => item.Dispose());
        _reportReasonItems.Clear();
    }
}
