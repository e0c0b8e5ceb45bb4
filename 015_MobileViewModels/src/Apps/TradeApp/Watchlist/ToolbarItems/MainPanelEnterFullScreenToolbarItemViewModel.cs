/*
 * Tablet toolbar button that puts the main panel into full screen. It is visible only in tablet
 * mode while the main panel is not full screen, and it shows the FullScreen kind with a localized
 * title. Visibility is a calculated field refreshed when the panel service reports a change to
 * main panel full screen. On a tablet, exactly one of this item and the exit item is visible,
 * because their conditions are opposite.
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
    [Export(typeof(IMainPanelEnterFullScreenToolbarItemViewModel))]
    public class MainPanelEnterFullScreenToolbarItemViewModel : ViewModel, IMainPanelEnterFullScreenToolbarItemViewModel
    {
        private readonly Lazy<ITabletPanelsStateService> _tabletPanelsStateService;
        private readonly ICalculatedField<bool> _isVisibleField;

        public MainPanelEnterFullScreenToolbarItemViewModel(
            IDeviceInfoProvider deviceInfoProvider,
            Lazy<ITabletPanelsStateService> tabletPanelsStateService,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _tabletPanelsStateService = tabletPanelsStateService;

            // The device provider is captured by the lambda and not stored; AppMode is read again
            // only when the field recalculates, which happens on the full-screen event.
            _isVisibleField = CalculatedFields.CreateCalculatedField(
                this,
                nameof(IsVisible),
                () => deviceInfoProvider.AppMode == AppMode.Tablet
                    && !_tabletPanelsStateService.Value.IsMainPanelFullscreen);

            // Visibility depends on this event, because the command below does not refresh the
            // field itself.
            _tabletPanelsStateService.Value.IsMainPanelFullscreenChanged += _isVisibleField.Refresh;

            Command = mobileRelayCommandFactory.Create(ToggleFullscreen);
        }

        public TabToolbarItemKind Kind => TabToolbarItemKind.FullScreen;

        public bool IsVisible => _isVisibleField.Value;

        public IMobileCommand Command { get; }

        public string Title => MobileStrings.TabletMainPanelExpandToFullScreen;

        /// <summary>
        /// Despite its name, this only sets full screen; once the service raises its event, this
        /// item becomes hidden.
        /// </summary>
        private void ToggleFullscreen()
            => _tabletPanelsStateService.Value.SetMainPanelFullScreen();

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
