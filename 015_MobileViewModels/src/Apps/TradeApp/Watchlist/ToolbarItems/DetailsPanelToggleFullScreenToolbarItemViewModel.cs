/*
 * Tablet toolbar button that toggles the details panel between full screen and normal size. Kind
 * is a calculated field showing FullScreen or CollapseScreen. It is refreshed when the panel
 * service reports a change to details full screen and also right after each toggle. The title is
 * empty, so the item relies on its Kind.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Application;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.ToolbarItems
{
    [Export(typeof(IDetailsPanelToggleFullScreenToolbarItemViewModel))]
    public class DetailsPanelToggleFullScreenToolbarItemViewModel : ViewModel, IDetailsPanelToggleFullScreenToolbarItemViewModel
    {
        private readonly IDeviceInfoProvider _deviceInfoProvider;

        /// <summary>
        /// Although Lazy, Value is read in the constructor to subscribe, so the service is created
        /// along with this view model.
        /// </summary>
        private readonly Lazy<ITabletPanelsStateService> _tabletPanelsStateService;
        private readonly ICalculatedField<TabToolbarItemKind> _kindField;

        public DetailsPanelToggleFullScreenToolbarItemViewModel(
            IDeviceInfoProvider deviceInfoProvider,
            Lazy<ITabletPanelsStateService> tabletPanelsStateService,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _deviceInfoProvider = deviceInfoProvider;
            _tabletPanelsStateService = tabletPanelsStateService;

            Command = mobileRelayCommandFactory.Create(ToggleFullscreen);

            // Example: on a tablet with the details panel full screen, Kind is CollapseScreen; off
            // tablet or not full screen it is FullScreen.
            _kindField = CalculatedFields.CreateCalculatedField(
                this,
                nameof(Kind),
                () =>
                    !IsVisible || !_tabletPanelsStateService.Value.IsDetailsPanelFullscreen
                        ? TabToolbarItemKind.FullScreen
                        : TabToolbarItemKind.CollapseScreen);

            _tabletPanelsStateService.Value.IsDetailsPanelFullscreenChanged += _kindField.Refresh;
        }

        public TabToolbarItemKind Kind => _kindField.Value;

        /// <summary>
        /// Read on each access and not a calculated field, so no change notification is raised for
        /// it.
        /// </summary>
        public bool IsVisible => _deviceInfoProvider.AppMode == AppMode.Tablet;

        public IMobileCommand Command { get; }

        public string Title => string.Empty;

        /// <summary>
        /// Refreshes Kind directly after the toggle as well as through the subscribed event.
        /// </summary>
        private void ToggleFullscreen()
        {
            _tabletPanelsStateService.Value.ToggleChartIsFullScreen();
            _kindField.Refresh();
        }

        /// <summary>
        /// Unsubscribes the refresh handler before disposing the command and the base view model.
        /// </summary>
        public override void Dispose()
        {
            _tabletPanelsStateService.Value.IsDetailsPanelFullscreenChanged -= _kindField.Refresh;

            Command?.Dispose();
            base.Dispose();
        }
    }
}
