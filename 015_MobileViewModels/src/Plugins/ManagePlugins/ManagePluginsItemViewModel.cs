/*
 * Represents one row in the plugin management list, reading icon, title and sort order straight
 * from its IPluginInfo. The settings command navigates to the plugin settings bottom sheet with
 * the plugin info as parameter. The delete command asks for confirmation, then deletes the plugin
 * and tracks an analytics event. Both commands are added to CompositeDisposable so the base
 * Dispose releases them. The row subscribes to the plugin's icon updates in the constructor and
 * removes that handler in Dispose.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.Domain.Plugin;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Plugins.PluginSettings;
using Mobile.ViewModels.Services.Dialogs;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Plugins.ManagePlugins;

[Export(InstanceKind.Factory, typeof(IManagePluginsItemViewModel))]
public class ManagePluginsItemViewModel : ViewModel, IManagePluginsItemViewModel
{
    private readonly IAnalyticService _analyticService;
    private readonly IDialogService _dialogService;
    private readonly IPluginDeleteService _pluginDeleteService;
    private readonly IPluginInfo _pluginInfo;

    public ManagePluginsItemViewModel(
        IPluginInfo pluginInfo,
        INavigationCommandFactory navigationCommandFactory,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        IPluginDeleteService pluginDeleteService,
        IDialogService dialogService,
        IAnalyticService analyticService)
    {
        _pluginDeleteService = pluginDeleteService;
        _dialogService = dialogService;
        _analyticService = analyticService;

        SettingsCommand = navigationCommandFactory.Create(typeof(IPluginSettingsBottomSheetViewModel), pluginInfo)
            .AddTo(CompositeDisposable);

        DeleteCommand = asyncMobileRelayCommandFactory.Create(ExecuteDelete).AddTo(CompositeDisposable);

        _pluginInfo = pluginInfo;
        // IconBytes reads through to the plugin info, so an icon update only needs a
        // property-changed notification, raised by the handler.
        _pluginInfo.IconBytesUpdated += OnPluginIconUpdated;
    }

    public byte[]? IconBytes => _pluginInfo.IconBytes;
    public string Title => _pluginInfo.Title;
    public int SortOrder => _pluginInfo.SortOrder;

    public IMobileCommand SettingsCommand { get; }

    public IMobileCommand DeleteCommand { get; }

    /// <summary>
    /// Raises a change for IconBytes only, because Title and SortOrder are not tied to this event.
    /// </summary>
    private void OnPluginIconUpdated(IPluginInfo obj)
    {
        RaisePropertyChanged(nameof(IconBytes));
    }

    private async Task ExecuteDelete()
    {
        var dialogResult = await _dialogService.ShowConfirmationAsync(
            title: MobileStrings.DeletePluginTitle,
            text: MobileStrings.DeletePluginText,
            confirmButtonText: MobileStrings.Confirm,
            cancelButtonText: MobileStrings.Cancel);

        // Deletion goes ahead only when the dialog succeeded with true; cancelling or any other
        // outcome returns without deleting.
        if (!dialogResult.SucceededWith(true))
        {
            return;
        }

        // Deletion runs without a cancellation token, and the analytics event is tracked only
        // after it completes; if DeletePluginAsync throws, nothing is logged.
        await _pluginDeleteService.DeletePluginAsync(_pluginInfo, PublicCancellationToken.None);
        LogPluginDelete();
    }

    private void LogPluginDelete()
    {
        // The event carries the literal source name "ManagePlugins", matching this list's
        // AnalyticScreenId.
        _analyticService.Track(new WebviewPluginsDeleteEvent("ManagePlugins"));
    }

    public override void Dispose()
    {
        // Detaches the icon handler so the plugin info no longer calls into this row after it is
        // disposed.
        _pluginInfo.IconBytesUpdated -=OnPluginIconUpdated;
        base.Dispose();
    }
}
