/*
 * Represents one plugin's button in a panel, exposing the plugin's title, icon and sort order. A
 * tap opens the plugin sheet with the plugin id, the placement and the symbol name, then logs an
 * open event. A long tap opens the settings sheet and logs a long-tap event, but only when a
 * current screen name exists. The constructor subscribes to the plugin's icon-update event to
 * raise a change notification for IconBytes, and Dispose removes that subscription.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.Domain.Context;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Plugins.PluginBottomSheet;
using Mobile.ViewModels.Plugins.PluginSettings;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public sealed class PluginButtonViewModel : ViewModel, IPluginButtonViewModel
{
    private readonly IAnalyticService _analyticService;
    private readonly INavigationService _navigationService;
    private readonly IPluginInfo _pluginInfo;
    /// <summary>
    /// Null unless the creator supplied a placement. It is only read when building the tap
    /// parameters.
    /// </summary>
    private readonly PluginPlacement? _pluginPlacement;
    private readonly ISymbolContext? _symbolContext;
    private readonly ITopViewModelService _topViewModelService;
    /// <summary>
    /// Buttons start visible. SetProperty raises the change notification when the value changes.
    /// </summary>
    private bool _isVisible = true;

    public PluginButtonViewModel(
        IPluginInfo pluginInfo,
        ISymbolContext? symbolContext,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        INavigationService navigationService,
        IAnalyticService analyticService,
        ITopViewModelService topViewModelService,
        PluginPlacement? pluginPlacement = null)
    {
        _symbolContext = symbolContext;
        _pluginInfo = pluginInfo;
        _navigationService = navigationService;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;
        _pluginPlacement = pluginPlacement;
        TapCommand = mobileRelayCommandFactory.Create(OnTapPerformed)
                                              .AddTo(CompositeDisposable);
        LongTapCommand = mobileRelayCommandFactory.Create(OnLongTap)
                                                  .AddTo(CompositeDisposable);
        // This subscription keeps the button referenced from the plugin info until Dispose removes
        // it.
        _pluginInfo.IconBytesUpdated += OnPluginIconBytesUpdated;
    }

    #region Implementation of IPluginButtonViewModel

    /// <summary>
    /// Title and SortOrder pass through without notifications. Of these properties, only IconBytes
    /// is re-announced when the icon changes.
    /// </summary>
    public string Title => _pluginInfo.Title;

    public byte[] IconBytes => _pluginInfo.IconBytes;
    public int SortOrder => _pluginInfo.SortOrder;

    public IMobileCommand TapCommand { get; }

    public IMobileCommand LongTapCommand { get; }

    public bool IsVisible
    {
        get => _isVisible;
        set => SetProperty(ref _isVisible, value);
    }

    #endregion

    /// <summary>
    /// The plugin argument is ignored, since the subscription is for this button's own plugin.
    /// </summary>
    private void OnPluginIconBytesUpdated(IPluginInfo obj)
    {
        RaisePropertyChanged(nameof(IconBytes));
    }

    /// <summary>
    /// Navigation happens first. The analytics event is skipped when no screen name is available.
    /// </summary>
    private void OnLongTap()
    {
        _navigationService.Push<IPluginSettingsBottomSheetViewModel>(_pluginInfo);
        var screenName = GetCurrentScreenName();
        if (!string.IsNullOrEmpty(screenName))
        {
            _analyticService.Track(new WebviewPluginsLongTapEvent(screenName));
        }
    }

    /// <summary>
    /// The open event is tracked even when the screen name is empty, unlike the long tap. The
    /// symbol name is null when there is no symbol context.
    /// </summary>
    private void OnTapPerformed()
    {
        var parameters = new PluginBottomSheetParameters(_pluginInfo.Id,
                                                         _pluginPlacement.NotNull(),
                                                         _symbolContext?.Value.Name);
        _navigationService.Push<IPluginBottomSheetViewModel>(parameters);
        _analyticService.Track(new WebviewPluginsOpenTapEvent(GetCurrentScreenName()));
    }

    private string GetCurrentScreenName()
    {
        return _topViewModelService.MainThreadCurrentTabViewModel?.AnalyticScreenId ?? string.Empty;
    }

    /// <summary>
    /// Unsubscribing first stops icon updates from reaching this button once it is disposed.
    /// </summary>
    public override void Dispose()
    {
        _pluginInfo.IconBytesUpdated -= OnPluginIconBytesUpdated;
        TapCommand.Dispose();
        LongTapCommand.Dispose();

        base.Dispose();
    }
}
