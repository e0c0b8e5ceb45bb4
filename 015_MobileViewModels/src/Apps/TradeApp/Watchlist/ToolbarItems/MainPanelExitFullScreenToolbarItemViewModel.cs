/*
 * Tablet toolbar button that returns the main panel from full screen to normal size. It is visible
 * only in tablet mode while the main panel is full screen, and it shows the CollapseScreen kind
 * with a localized title. Visibility is a calculated field refreshed when the panel service
 * reports a change to main panel full screen. This mirrors the enter item, whose visibility is the
 * opposite on a tablet.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Application;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.ToolbarItems
{
    [Export(typeof(IMainPanelExitFullScreenToolbarItemViewModel))]
    public class MainPanelExitFullScreenToolbarItemViewModel : ViewModel, IMainPanelExitFullScreenToolbarItemViewModel
    {
        private readonly Lazy<ITabletPanelsStateService> _tabletPanelsStateService;
        private readonly ICalculatedField<bool> _isVisibleField;

        public MainPanelExitFullScreenToolbarItemViewModel(
            IDeviceInfoProvider deviceInfoProvider,
            Lazy<ITabletPanelsStateService> tabletPanelsStateService,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _tabletPanelsStateService = tabletPanelsStateService;

            // The device provider is captured by the lambda, not stored; recalculation happens
            // only on the full-screen event, so an AppMode change alone does not refresh
            // visibility.
            _isVisibleField = CalculatedFields.CreateCalculatedField(
                this,
                nameof(IsVisible),
                () => deviceInfoProvider.AppMode == AppMode.Tablet
                    && _tabletPanelsStateService.Value.IsMainPanelFullscreen);

            // Visibility depends on this event, because the command does not refresh the field
            // itself.
            _tabletPanelsStateService.Value.IsMainPanelFullscreenChanged += _isVisibleField.Refresh;

            Command = mobileRelayCommandFactory.Create(ToggleFullscreen);
        }

        public TabToolbarItemKind Kind => TabToolbarItemKind.CollapseScreen;

        public bool IsVisible => _isVisibleField.Value;

        public IMobileCommand Command { get; }

        public string Title => MobileStrings.TabletMainPanelClassicView;

        /// <summary>
        /// Despite its name, this only sets normal size; once the service raises its event, this
        /// item hides and the enter item shows.
        /// </summary>
        private void ToggleFullscreen()
            => _tabletPanelsStateService.Value.SetMainPanelNormalSize();

        /// <summary>
        /// Unsubscribes before disposing the command and the base view model.
        /// </summary>
        public override void Dispose()
        {
            _tabletPanelsStateService.Value.IsMainPanelFullscreenChanged -= _isVisibleField.Refresh;

            Command?.Dispose();
            base.Dispose();
        }
    }
}
