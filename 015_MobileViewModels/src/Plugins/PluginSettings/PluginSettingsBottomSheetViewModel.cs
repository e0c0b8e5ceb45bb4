/*
 * Edits one plugin's settings: its enabled flag and three placement checkboxes (trade tabs, symbol
 * overview tabs, symbol overview embedded). The sheet holds defaults until InitializeAsync
 * receives an IPluginInfo. That call seeds the mutable fields from the plugin, refreshes the
 * calculated title and availability fields, and makes the toggle commands re-query CanExecute. It
 * also records an analytics open event. Each mutable field has a change callback that writes the
 * new value into the plugin info and saves through the persistence service. The info and reorder
 * commands push further sheets and pass the same plugin info.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.Domain.Plugin;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginSettings;

[Export(InstanceKind.Transient, typeof(IPluginSettingsBottomSheetViewModel), typeof(PluginSettingsBottomSheetViewModel))]
public sealed class PluginSettingsBottomSheetViewModel : BottomSheetViewModelBase, IPluginSettingsBottomSheetViewModel
{
    private readonly IAnalyticService _analyticService;
    private readonly IThreadSafeField<bool> _isEnabledField;
    private readonly IThreadSafeField<bool> _isSymbolOverviewEmbeddedCheckedField;
    private readonly ICalculatedField<bool> _isSymbolOverviewEmbeddedPlacementAvailable;
    private readonly IThreadSafeField<bool> _isSymbolOverviewTabsCheckedField;
    private readonly ICalculatedField<bool> _isSymbolOverviewTabsPlacementAvailable;

    private readonly IThreadSafeField<bool> _isTradeTabsCheckedField;
    private readonly ICalculatedField<bool> _isTradeTabsPlacementAvailableField;
    private readonly INavigationService _navigationService;
    private readonly IPluginsPersistenceService _pluginsPersistenceService;
    private readonly ICalculatedField<string> _pluginTitleField;
    private readonly ITopViewModelService _topViewModelService;
    /// <summary>
    /// Stays null until InitializeAsync receives an IPluginInfo. Every calculated field and command
    /// predicate reads it with null-conditionals, so before then they yield false or an empty
    /// title.
    /// </summary>
    private IPluginInfo? _pluginInfo;

    public PluginSettingsBottomSheetViewModel(INavigationService navigationService,
                                              INavigationCommandFactory navigationCommandFactory,
                                              IMobileRelayCommandFactory mobileRelayCommandFactory,
                                              IPluginsPersistenceService pluginsPersistenceService,
                                              IAnalyticService analyticService,
                                              ITopViewModelService topViewModelService)
        : base(navigationService, navigationCommandFactory)
    {
        _navigationService = navigationService;
        _pluginsPersistenceService = pluginsPersistenceService;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;
        // Before any plugin is known, IsEnabled starts true and the three placement checkboxes
        // start false. Each field calls its callback when its value changes.
        _isEnabledField = ThreadSafeFields.CreateMutable(this, true, OnIsEnabledChanged);
        _isTradeTabsCheckedField = ThreadSafeFields.CreateMutable(this, false, OnIsTradeTabsCheckedChanged);
        _isSymbolOverviewTabsCheckedField =
            ThreadSafeFields.CreateMutable(this, false, OnIsSymbolOverviewTabsCheckedChanged);
        _isSymbolOverviewEmbeddedCheckedField =
            ThreadSafeFields.CreateMutable(this, false, OnIsSymbolOverviewEmbeddedCheckedChanged);
        // Evaluated against _pluginInfo. The constructor runs before _pluginInfo is set, so these
        // fields are refreshed in InitializeAsync. With no plugin, null == true gives false.
        _isTradeTabsPlacementAvailableField =
            CalculatedFields.CreateCalculatedField(this, nameof(IsTradeTabsPlacementAvailable),
                                                   () => _pluginInfo?.IsTradeTabsPlacementAvailable == true);
        _isSymbolOverviewTabsPlacementAvailable =
            CalculatedFields.CreateCalculatedField(this, nameof(IsSymbolOverviewTabsPlacementAvailable),
                                                   () => _pluginInfo?.IsSymbolOverviewTabsPlacementAvailable == true);
        _isSymbolOverviewEmbeddedPlacementAvailable =
            CalculatedFields.CreateCalculatedField(this, nameof(IsSymbolOverviewEmbeddedPlacementAvailable),
                                                   () => _pluginInfo?.IsSymbolOverviewEmbeddedPlacementAvailable ==
                                                           true);
        _pluginTitleField = CalculatedFields.CreateCalculatedField(this, nameof(PluginTitle),
                                                                   () => _pluginInfo?.Title ?? string.Empty);

        // Each toggle flips its bound property, so the change goes through the field setter and
        // its save callback. The command can execute only when the plugin offers that placement,
        // which is the same test the matching calculated field uses.
        TradeTabsToggleCommand = mobileRelayCommandFactory.Create(() => IsTradeTabsChecked = !IsTradeTabsChecked,
                                                                  () => _pluginInfo?.IsTradeTabsPlacementAvailable ==
                                                                        true);
        SymbolOverviewTabsToggleCommand =
            mobileRelayCommandFactory.Create(() => IsSymbolOverviewTabsChecked = !IsSymbolOverviewTabsChecked,
                                             () => _pluginInfo?.IsSymbolOverviewTabsPlacementAvailable == true);

        SymbolOverviewEmbeddedToggleCommand =
            mobileRelayCommandFactory.Create(() => IsSymbolOverviewEmbeddedChecked = !IsSymbolOverviewEmbeddedChecked,
                                             () => _pluginInfo?.IsSymbolOverviewEmbeddedPlacementAvailable == true);

        InfoCommand = mobileRelayCommandFactory.Create(OnInfoTapped);
        ReorderCommand = mobileRelayCommandFactory.Create(OnReorderTapped);
    }

    public bool IsSecondInitializationAllowed => false;

    /// <summary>
    /// A null parameter, or one that is not an IPluginInfo, leaves the defaults in place and logs
    /// no analytics event.
    /// </summary>
    public Task InitializeAsync(object parameter)
    {
        if (parameter is IPluginInfo info)
        {
            _pluginInfo = info;
            // Seeding goes through the same fields whose callbacks write to the plugin and save.
            _isEnabledField.Set(_pluginInfo.IsEnabled);
            IsTradeTabsChecked = _pluginInfo.ShowInTradeTabs;
            IsSymbolOverviewTabsChecked = _pluginInfo.ShowInSymbolOverviewTabs;
            IsSymbolOverviewEmbeddedChecked = _pluginInfo.ShowInSymbolOverviewEmbedded;

            // Runs after _pluginInfo is assigned, so the bound title and availability properties
            // reflect the new plugin instead of the values computed with no plugin.
            _pluginTitleField.Refresh();
            _isTradeTabsPlacementAvailableField.Refresh();
            _isSymbolOverviewTabsPlacementAvailable.Refresh();
            _isSymbolOverviewEmbeddedPlacementAvailable.Refresh();

            // The CanExecute predicates read _pluginInfo, which has just changed, so the commands
            // must tell their bindings to re-evaluate.
            TradeTabsToggleCommand.RaiseCanExecuteChanged();
            SymbolOverviewTabsToggleCommand.RaiseCanExecuteChanged();
            SymbolOverviewEmbeddedToggleCommand.RaiseCanExecuteChanged();
            // The open event is logged only when a plugin was received.
            LogSettingsBsOpen();
        }

        return Task.CompletedTask;
    }

    public override string Title => MobileStrings.Settings;

    public override string AnalyticScreenId => "PluginSettingsBottomSheet";

    public IMobileCommand InfoCommand { get; }
    public IMobileCommand ReorderCommand { get; }
    public IMobileCommand TradeTabsToggleCommand { get; }
    public IMobileCommand SymbolOverviewTabsToggleCommand { get; }
    public IMobileCommand SymbolOverviewEmbeddedToggleCommand { get; }
    /// <summary>
    /// Read straight from the plugin info, with no field and no change notification raised by this
    /// class.
    /// </summary>
    public byte[]? IconBytes => _pluginInfo?.IconBytes;
    public string PluginTitle => _pluginTitleField.Value;
    /// <summary>
    /// Assigning this property calls OnIsEnabledChanged when the value changes, which persists the
    /// new value.
    /// </summary>
    public bool IsEnabled { get => _isEnabledField.Get(); set => _isEnabledField.Set(value); }

    public bool IsTradeTabsChecked
    {
        get => _isTradeTabsCheckedField.Get();
        set => _isTradeTabsCheckedField.Set(value);
    }

    public bool IsSymbolOverviewTabsChecked
    {
        get => _isSymbolOverviewTabsCheckedField.Get();
        set => _isSymbolOverviewTabsCheckedField.Set(value);
    }

    public bool IsSymbolOverviewEmbeddedChecked
    {
        get => _isSymbolOverviewEmbeddedCheckedField.Get();
        set => _isSymbolOverviewEmbeddedCheckedField.Set(value);
    }

    public bool IsTradeTabsPlacementAvailable => _isTradeTabsPlacementAvailableField.Value;
    public bool IsSymbolOverviewTabsPlacementAvailable => _isSymbolOverviewTabsPlacementAvailable.Value;
    public bool IsSymbolOverviewEmbeddedPlacementAvailable => _isSymbolOverviewEmbeddedPlacementAvailable.Value;

    private void LogSettingsBsOpen()
    {
        _analyticService.Track(new WebviewPluginsSettingsBsOpenEvent(GetCurrentScreenName()));
    }

    private string GetCurrentScreenName()
    {
        // Returns an empty string when there is no current tab view model.
        return _topViewModelService.MainThreadCurrentTabViewModel?.AnalyticScreenId ?? string.Empty;
    }

    /// <summary>
    /// Writes the new value into the plugin info when one is known. Save runs even when _pluginInfo
    /// is null.
    /// </summary>
    private void OnIsEnabledChanged(bool latestValue)
    {
        if (_pluginInfo != null)
        {
            _pluginInfo.IsEnabled = latestValue;
        }

        _pluginsPersistenceService.Save();
    }

    /// <summary>
    /// Placement changes go through setter methods on the plugin info rather than a property, and
    /// are followed by a save.
    /// </summary>
    private void OnIsTradeTabsCheckedChanged(bool latestValue)
    {
        if (_pluginInfo != null)
        {
            _pluginInfo.SetIsTradeTabsEnabled(latestValue);
        }

        _pluginsPersistenceService.Save();
    }

    private void OnIsSymbolOverviewTabsCheckedChanged(bool latestValue)
    {
        if (_pluginInfo != null)
        {
            _pluginInfo.SetIsSymbolOverviewTabsEnabled(latestValue);
        }

        _pluginsPersistenceService.Save();
    }

    private void OnIsSymbolOverviewEmbeddedCheckedChanged(bool latestValue)
    {
        if (_pluginInfo != null)
        {
            _pluginInfo.SetIsSymbolOverviewEmbeddedEnabled(latestValue);
        }

        _pluginsPersistenceService.Save();
    }

    private void OnInfoTapped()
    {
        // Passes the current plugin info to the info sheet. That value is null if initialization
        // never received a plugin.
        _navigationService.Push<IPluginInfoBottomSheetViewModel>(_pluginInfo);
    }

    private void OnReorderTapped()
    {
        // The reorder sheet receives the plugin info, but its InitializeAsync ignores the
        // parameter.
        _navigationService.Push<IPluginReorderBottomSheetViewModel>(_pluginInfo);
    }

    /// <summary>
    /// Disposes the five commands and the four mutable fields before the base class cleans up.
    /// </summary>
    public override void Dispose()
    {
        InfoCommand.Dispose();
        ReorderCommand.Dispose();
        TradeTabsToggleCommand.Dispose();
        SymbolOverviewTabsToggleCommand.Dispose();
        SymbolOverviewEmbeddedToggleCommand.Dispose();
        _isEnabledField.Dispose();
        _isTradeTabsCheckedField.Dispose();
        _isSymbolOverviewTabsCheckedField.Dispose();
        _isSymbolOverviewEmbeddedCheckedField.Dispose();

        base.Dispose();
    }
}
