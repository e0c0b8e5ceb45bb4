/*
 * Plugin settings bottom sheet with a title, an icon and an enabled switch. It has three
 * placements: trade tabs, symbol overview tabs and symbol overview embedded. Each placement has a
 * settable checked flag, an availability flag and a toggle command. Info and reorder commands are
 * also exposed.
 */
using System;
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.PluginSettings
{
    public interface IPluginSettingsBottomSheetViewModel : IBottomSheetViewModel, IInitializableViewModel
    {
        String PluginTitle { get; }

        bool IsEnabled { get; set; }

        byte[] IconBytes { get; }

        /// <summary>
        /// Each Is...Checked flag pairs with the Is...PlacementAvailable flag and the
        /// ...ToggleCommand of the same placement further down.
        /// </summary>
        bool IsTradeTabsChecked { get; set; }

        bool IsSymbolOverviewTabsChecked { get; set; }

        bool IsSymbolOverviewEmbeddedChecked { get; set; }

        bool IsTradeTabsPlacementAvailable { get; }

        bool IsSymbolOverviewTabsPlacementAvailable { get; }

        bool IsSymbolOverviewEmbeddedPlacementAvailable { get; }

        IMobileCommand InfoCommand { get; }

        IMobileCommand ReorderCommand { get; }

        IMobileCommand TradeTabsToggleCommand { get; }

        IMobileCommand SymbolOverviewTabsToggleCommand { get; }

        IMobileCommand SymbolOverviewEmbeddedToggleCommand { get; }
    }
}
