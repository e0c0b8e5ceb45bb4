/*
 * Page view model that builds the What's New list once in its constructor and exposes it as a
 * UI-thread collection with a Continue command. The plugins entry comes first, but only when the
 * build configuration enables web view plugins. It is followed by the chart updates entry with its
 * five sub-items, then the time zone entry. The plugins link pushes the store bottom sheet, and
 * Continue closes the page through the navigation service. Dispose releases the link command, each
 * sub-item collection and Items before the base cleanup.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Plugins.Store;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System;
using System.Collections.Generic;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.WhatsNew;

[Export(InstanceKind.Transient, typeof(IWhatsNewViewModel))]
public class WhatsNewViewModel : PageViewModel<EmptyViewModelParameter>, IWhatsNewViewModel
{
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Kept as a field even when it is not listed, because its command is always created and
    /// Dispose releases it.
    /// </summary>
    private readonly WhatsNewItemWithLink _pluginsItem;
    private readonly List<WhatsNewItem> _whatsNewItemsList;

    public WhatsNewViewModel(
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IValidationAdapterFactory validationAdapterFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        INavigationService navigationService,
        IBuildConfiguration buildConfiguration)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _navigationService = navigationService;

        _pluginsItem = new WhatsNewItemWithLink(
            WhatsNew_5_4_WebViewPluginsTitle,
            WhatsNew_5_4_WebViewPluginsText,
            WhatsNew_5_4_WebViewPluginsStoreLink,
            WhatsNewIconType.Plugins);

        _pluginsItem.LinkCommand = mobileRelayCommandFactory.Create(() =>
        {
            _navigationService.Push(typeof(IStoreBottomSheetViewModel), null);
        });

        // The plain list is kept beside Items so Dispose can walk the entries and release their
        // sub-item collections.
        _whatsNewItemsList = new List<WhatsNewItem>();

        if (buildConfiguration.ShowWebviewPlugins)
        {
            _whatsNewItemsList.Add(_pluginsItem);
        }

        _whatsNewItemsList.AddRange(
            new WhatsNewItem(
                WhatsNew_5_4_ChartUpdatesTitle,
                null,
                WhatsNewIconType.ChartUpdates,
                new WhatsNewSubItem[]
                {
                    new WhatsNewSubItem(
                        WhatsNew_5_4_DateRangeTitle,
                        WhatsNew_5_4_DateRangeText),

                    new WhatsNewSubItem(
                        WhatsNew_5_4_GoToTitle,
                        WhatsNew_5_4_GoToText),

                    new WhatsNewSubItem(
                        WhatsNew_5_4_ColourThemesTitle,
                        WhatsNew_5_4_ColourThemesText),

                    new WhatsNewSubItem(
                        WhatsNew_5_4_NewTimeAxisTitle,
                        WhatsNew_5_4_NewTimeAxisText),

                    new WhatsNewSubItem(
                        WhatsNew_5_4_NewChartSettingsTitle,
                        WhatsNew_5_4_NewChartSettingsText),
                }.AsUIThreadCollection()),

            new WhatsNewItem(
                WhatsNew_5_4_TimeZoneTitle,
                WhatsNew_5_4_TimeZoneText,
                WhatsNewIconType.TimeZone));

        // Wrapped only after every entry is added, so Items holds the final order.
        Items = _whatsNewItemsList.AsUIThreadCollection();

        ContinueCommand = mobileRelayCommandFactory.Create(ExecuteContinue);
    }

    public override string Title => MainWindow_Whats_New;

    public override string AnalyticScreenId => "WhatsNew";

    public IUIThreadCollection<WhatsNewItem> Items { get; }

    public IMobileCommand ContinueCommand { get; }

    /// <summary>
    /// Hands this page to the navigation service to close; nothing else is saved or changed here.
    /// </summary>
    private void ExecuteContinue() => _navigationService.TryDisposeAndClose(this);

    public override void Dispose()
    {
        // Runs even when ShowWebviewPlugins was false and the plugins entry never reached the
        // list.
        _pluginsItem.LinkCommand?.Dispose();

        // Only the chart updates entry has sub-items; the null-conditional skips the others.
        _whatsNewItemsList.ForEach(item => item.SubItems?.Dispose());

        Items.Dispose();

        base.Dispose();
    }
}
