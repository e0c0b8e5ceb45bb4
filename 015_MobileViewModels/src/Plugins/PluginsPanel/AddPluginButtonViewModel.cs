/*
 * A single "add plugin" tile for the plugin panel. Tapping it tracks an analytics event tagged
 * with the current tab's screen id, then pushes the store bottom sheet. Its SortOrder of
 * int.MaxValue places it after the plugin buttons when the panel sorts ascending by that key. It
 * has no icon and no long-tap action.
 */
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.Domain.Plugin;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Plugins.Store;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginsPanel;

public class AddPluginButtonViewModel : ViewModel, IAddPluginButtonViewModel
{
    private const bool DummyPluginFactoryEnabled = false;

    private readonly IAnalyticService _analyticService;
    private readonly INavigationService _navigationService;
    private readonly IPluginModelFactory _pluginModelFactory;
    private readonly IPluginRepository _pluginRepository;
    private readonly ITopViewModelService _topViewModelService;

    public AddPluginButtonViewModel(
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IPluginModelFactory pluginModelFactory,
            IPluginRepository pluginRepository,
            INavigationService navigationService,
            IAnalyticService analyticService,
            ITopViewModelService topViewModelService)
    {
        _pluginModelFactory = pluginModelFactory;
        _pluginRepository = pluginRepository;
        _navigationService = navigationService;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;

        // The relay command runs OnTapPerformed, so the view only binds TapCommand and never calls
        // the tap logic directly.
        TapCommand = mobileRelayCommandFactory.Create(OnTapPerformed);
    }

    public string Title => MobileStrings.AddPlugin;
    public byte[] IconBytes => null;
    public bool IsVisible => true;
    /// <summary>
    /// Under the panel's ascending CompareTo, int.MaxValue sorts last. A plugin with the same value
    /// compares equal, and the sorted collection then decides their relative order.
    /// </summary>
    public int SortOrder => int.MaxValue;

    public Core.Binding.Core.IMobileCommand TapCommand { get; }
    public Core.Binding.Core.IMobileCommand LongTapCommand => null;

    /// <summary>
    /// The event is tracked first, then the store sheet is pushed with a null parameter.
    /// </summary>
    private void OnTapPerformed()
    {
        LogAddFromStore();
        _navigationService.Push(typeof(IStoreBottomSheetViewModel), null);
    }

    private void LogAddFromStore()
    {
        _analyticService.Track(new WebviewPluginsAddFromStoreEvent(GetCurrentScreenName()));
    }

    private string GetCurrentScreenName()
    {
        // Falls back to an empty string when the current tab view model does not expose an
        // analytic screen id, so the event is still sent.
        return _topViewModelService.MainThreadCurrentTabViewModel is IAnalyticIdProvider analyticIdProvider ? analyticIdProvider.AnalyticScreenId : string.Empty;
    }
}
