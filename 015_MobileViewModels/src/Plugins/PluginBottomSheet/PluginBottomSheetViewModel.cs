/*
 * Hosts a plugin in a bottom sheet and exposes its title, height fraction, icon, URL and context
 * menu items. The sheet is constructed empty and filled by InitializeAsync. That method takes
 * PluginBottomSheetParameters, waits for the plugin repository, looks the plugin up by id and
 * refreshes the calculated fields. It then builds the URL, subscribes to icon updates, creates the
 * menu items and tracks an open event. The calculated fields read _pluginInfo and
 * _pluginPlacement, so their refresh must follow those assignments. Dispose releases the menu
 * items, detaches the icon handler and disposes the mutable fields.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ContextMenu;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Plugin;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Extensions;

namespace Mobile.ViewModels.Plugins.PluginBottomSheet;

[Export(InstanceKind.Factory, typeof(IPluginBottomSheetViewModel))]
public sealed class PluginBottomSheetViewModel : BottomSheetViewModelBase, IPluginBottomSheetViewModel
{
    /// <summary>
    /// Height used while no plugin is loaded: half the screen.
    /// </summary>
    private const float DefaultScreenFraction = 0.5F;
    private readonly IAnalyticService _analyticService;
    private readonly ICalculatedField<float> _heightField;
    private readonly ICalculatedField<byte[]> _iconBytes;
    private readonly IThreadSafeField<IReadOnlyList<IContextMenuItemViewModel?>> _menuItemsField;

    private readonly IPluginMenuItemsViewModelFactory _pluginMenuItemsViewModelFactory;
    private readonly IPluginRepository _pluginRepository;
    private readonly IPluginUrlParametersService _pluginUrlParametersService;
    private readonly ICalculatedField<string> _titleField;
    private readonly ITopViewModelService _topViewModelService;
    private readonly IThreadSafeField<string> _urlField;
    /// <summary>
    /// Null until InitializeAsync finds a plugin; every calculated field falls back to a default
    /// while it is null.
    /// </summary>
    private IPluginInfo? _pluginInfo;
    private PluginPlacement _pluginPlacement;

    public PluginBottomSheetViewModel(
        INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory,
        IPluginMenuItemsViewModelFactory pluginMenuItemsViewModelFactory,
        IPluginUrlParametersService pluginUrlParametersService,
        IPluginRepository pluginRepository,
        IAnalyticService analyticService,
        ITopViewModelService topViewModelService)
        : base(navigationService, navigationCommandFactory)
    {
        _pluginMenuItemsViewModelFactory = pluginMenuItemsViewModelFactory;
        _pluginUrlParametersService = pluginUrlParametersService;
        _pluginRepository = pluginRepository;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;
        // Title is an empty string until a plugin is loaded.
        _titleField = CalculatedFields.CreateCalculatedField(this, nameof(Title), () => _pluginInfo?.Title ?? string.Empty);

        // Height comes from the plugin's screen fraction for the current placement, or 0.5 when no
        // plugin is loaded.
        _heightField = CalculatedFields.CreateCalculatedField(
            this,
            nameof(Height),
            () => _pluginInfo?.GetScreenFraction(_pluginPlacement) ?? DefaultScreenFraction);

        _iconBytes = CalculatedFields.CreateCalculatedField<byte[]?>(this, nameof(IconBytes), () => _pluginInfo?.IconBytes);

        _urlField = ThreadSafeFields.CreateMutable<string>(this);
        // Starts as an empty list so MenuItems is never null, including when Dispose iterates it.
        _menuItemsField = ThreadSafeFields.CreateMutable<IReadOnlyList<IContextMenuItemViewModel?>>(this, Array.Empty<IContextMenuItemViewModel?>());
    }

    public string? Url
    {
        get => _urlField.Get();
        private set => _urlField.Set(value, nameof(Url));
    }

    public float Height => _heightField.Value;

    public IReadOnlyList<IContextMenuItemViewModel?> MenuItems
    {
        get => _menuItemsField.Get();
        private set => _menuItemsField.Set(value, nameof(MenuItems));
    }
    public override string Title => _titleField.Value;

    /// <summary>
    /// Reports 0 while no plugin is loaded.
    /// </summary>
    public long Id => _pluginInfo?.Id ?? 0;

    public override string AnalyticScreenId => "PluginBottomSheet";

    public bool IsSecondInitializationAllowed => false;

    public byte[]? IconBytes => _iconBytes.Value;

    public async Task InitializeAsync(object parameter)
    {
        // Detaches the handler from any previously loaded plugin before it is replaced, so an old
        // plugin cannot refresh this sheet's icon.
        if (_pluginInfo != null)
        {
            _pluginInfo.IconBytesUpdated -= OnPluginIconUpdated;
        }

        // This is a direct cast: null passes through and returns below, while an object of another
        // type throws.
        var parameters = (PluginBottomSheetParameters)parameter;
        if (parameters == null)
        {
            return;
        }

        // Lookup waits until the repository is ready, with no cancellation.
        await _pluginRepository.ReadyAsync(PublicCancellationToken.None);
        _pluginInfo = await _pluginRepository.GetOrLoadById(parameters.Id);
        // Placement is stored even when the lookup finds nothing.
        _pluginPlacement = parameters.PluginPlacement;
        
        // Without a plugin, no URL, menu items, subscription or analytics event are produced.
        if (_pluginInfo == null)
        {
            return;
        }

        // Refreshed only after _pluginInfo and _pluginPlacement are set, because their
        // calculations read both.
        _titleField.Refresh();
        _heightField.Refresh();
        _iconBytes.Refresh();
        // The service builds the URL from the plugin, the symbol name and the placement.
        Url = _pluginUrlParametersService.AddParameters(_pluginInfo, parameters.SymbolName, _pluginPlacement);

        // Pairs with the removal at the start of InitializeAsync and in Dispose.
        _pluginInfo.IconBytesUpdated += OnPluginIconUpdated;

        SetMenuItems();

        LogBsOpen();
    }

    public void SendPluginErrorAnalytic(string reason)
    {
        _analyticService.Track(new WebviewPluginsErrorEvent(AnalyticScreenId, reason));
    }

    private void OnPluginIconUpdated(IPluginInfo _)
    {
        _iconBytes.Refresh();
    }

    private void LogBsOpen()
    {
        // An empty string stands for the screen name when there is no current tab view model.
        string? screenName = GetCurrentScreenName();
        _analyticService.Track(new WebviewPluginsBsOpenEvent(screenName));
    }

    private string? GetCurrentScreenName() => _topViewModelService.MainThreadCurrentTabViewModel?.AnalyticScreenId ?? string.Empty;
    
    /// <summary>
    /// The guard lets this run only after a plugin has been loaded.
    /// </summary>
    private void SetMenuItems()
    {
        if (_pluginInfo == null)
        {
            return;
        }
        MenuItems = _pluginMenuItemsViewModelFactory.CreateMenuItems(_pluginInfo);
    }

    public override void Dispose()
    {
        // The base class is disposed first; the menu items, icon handler and mutable fields are
        // released after it.
        base.Dispose();
        
        // Null entries in the list are skipped.
        MenuItems.ForEach(item => item?.Dispose());
        if (_pluginInfo != null)
        {
            _pluginInfo.IconBytesUpdated -= OnPluginIconUpdated;
        }
        
        _urlField.Dispose();
        _menuItemsField.Dispose();
    }
}
