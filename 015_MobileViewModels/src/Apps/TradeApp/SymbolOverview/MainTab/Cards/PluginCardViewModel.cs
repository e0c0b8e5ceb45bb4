/*
 * Backs one plugin card: it exposes the plugin's title, id and icon, a URL built from the plugin
 * and the current symbol name for the bottom-sheet placement, and a height given as a screen
 * fraction. The URL and height are calculated fields that are recomputed on demand. A theme
 * change, a symbol context change or a culture change recomputes the URL, and a plugin update
 * recomputes the height. The event subscriptions and both commands are tied to
 * CompositeDisposable. The culture listener is registered separately and removed in Dispose. The
 * settings and report commands run the first and second plugin menu items.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ContextMenu;
using Mobile.ViewModels.Plugins.PluginBottomSheet;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Plugin;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public class PluginCardViewModel : ViewModel, IPluginCardViewModel, ICurrentCultureChangedListener
{
    /// <summary>
    /// Height used when the plugin gives no bottom-sheet screen fraction, that is, when
    /// GetScreenFraction returns null.
    /// </summary>
    private const float DefaultScreenFraction = 0.35f;

    private readonly IAnalyticService _analyticService;

    private readonly ICurrentCultureService _currentCultureService;
    
    private readonly ICalculatedField<float> _heightField;

    private readonly IPluginInfo _pluginInfo;

    private readonly IPluginMenuItemsViewModelFactory _pluginMenuItemsViewModelFactory;
    
    private readonly IThemeProvider _themeProvider;

    private readonly ITopViewModelService _topViewModelService;

    private readonly ICalculatedField<string> _urlField;

    public PluginCardViewModel(
        IPluginInfo pluginInfo,
        ISymbolContext symbolContext,
        bool isScrollToCard,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IPluginUrlParametersService pluginUrlParametersService,
        IThemeProvider themeProvider,
        ICurrentCultureService currentCultureService,
        IPluginMenuItemsViewModelFactory pluginMenuItemsViewModelFactory,
        IAnalyticService analyticService,
        ITopViewModelService topViewModelService)
    {
        _pluginInfo = pluginInfo;
        _themeProvider = themeProvider;
        _currentCultureService = currentCultureService;
        _pluginMenuItemsViewModelFactory = pluginMenuItemsViewModelFactory;
        _analyticService = analyticService;
        _topViewModelService = topViewModelService;
        IsScrollToCard = isScrollToCard;
        ShowSettingsCommand = mobileRelayCommandFactory.Create(ShowSettings).AddTo(CompositeDisposable);
        ReportPluginCommand = mobileRelayCommandFactory.Create(ReportPlugin).AddTo(CompositeDisposable);

        // The factory reads symbolContext.Value.Name on every recompute, so a refresh after a
        // symbol change picks up the new name.
        _urlField = CalculatedFields.CreateCalculatedField(
            this,
            nameof(Url),
            () => pluginUrlParametersService.AddParameters(
                pluginInfo,
                symbolContext.Value.Name,
                PluginPlacement.BottomSheet));

        // Rebuilds the URL after a theme change raised on the main thread.
        Observable
            .FromEvent(
                h => _themeProvider.MainThreadThemeChanged += h,
                h => _themeProvider.MainThreadThemeChanged -= h)
            .Subscribe(_ => _urlField.Refresh())
            .AddTo(CompositeDisposable);

        // Rebuilds the URL when the card's symbol context switches to another symbol.
        Observable
            .FromEvent(
                h => symbolContext.ValueChanged += h,
                h => symbolContext.ValueChanged -= h)
            .Subscribe(_ => _urlField.Refresh())
            .AddTo(CompositeDisposable);

        // Culture changes reach OnCurrentCultureChanged through this listener. It is not part of
        // CompositeDisposable, so Dispose must remove it.
        currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
        
        // Takes the plugin's bottom-sheet fraction when it is set, otherwise 0.35. It is refreshed
        // only on the plugin's Updated event.
        _heightField = CalculatedFields.CreateCalculatedField(
            this,
            nameof(Height),
            () => _pluginInfo.GetScreenFraction(PluginPlacement.BottomSheet) ?? DefaultScreenFraction);

        Observable
            .FromEvent(
                h => _pluginInfo.Updated += h,
                h => _pluginInfo.Updated -= h)
            .Subscribe(_ => _heightField.Refresh())
            .AddTo(CompositeDisposable);
    }

    public void OnCurrentCultureChanged()
    {
        _urlField.Refresh();
    }

    public string Title => _pluginInfo.Title;

    public long Id => _pluginInfo.Id;

    public byte[] IconBytes => _pluginInfo.IconBytes;

    public IMobileCommand ShowSettingsCommand { get; }

    public IMobileCommand ReportPluginCommand { get; }

    public string Url => _urlField.Value;

    public bool IsScrollToCard { get; }

    public float Height => _heightField.Value;

    /// <summary>
    /// Each read asks the factory for a fresh list. The commands below read it once into a local so
    /// the count check and the index use the same list.
    /// </summary>
    public IReadOnlyList<IContextMenuItemViewModel> MenuItems => _pluginMenuItemsViewModelFactory.CreateMenuItems(_pluginInfo);

    public void SendPluginErrorAnalytic(string reason)
    {
        _analyticService.Track(new WebviewPluginsErrorEvent(GetCurrentScreenName(), reason));
    }

    private void ShowSettings()
    {
        var menuItems = MenuItems;

        // The settings action depends on menu order and is the item at index 0. With an empty list
        // the command does nothing.
        if (menuItems.Count > 0) menuItems[0].Command.Execute();
    }
    
    private void ReportPlugin()
    {
        var menuItems = MenuItems;

        // The report action is the item at index 1. With fewer than two items the command does
        // nothing.
        if (menuItems.Count > 1) menuItems[1].Command.Execute();
    }

    private string GetCurrentScreenName()
    {
        // The event gets an empty screen name when no tab view model is current.
        return _topViewModelService.MainThreadCurrentTabViewModel?.AnalyticScreenId ?? string.Empty;
    }

    public override void Dispose()
    {
        // Removes the culture listener before base.Dispose releases the subscriptions and
        // commands.
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

        base.Dispose();
    }
}
