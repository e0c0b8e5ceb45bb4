using System.Collections.Generic;
using Core.Binding.Core;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    /// <summary>
    /// What every quick-trade settings tab shows: the on/off switch, the mode picker with its
    /// description, the agreement text and the stop loss and take profit editors.
    /// </summary>
    public interface IQuickTradeSettingsTabViewModel : ITabViewModel
    {
        bool IsQuickTradeModeEnabled { get; set; }
        bool IsQuickTradeModeAllowed { get; }
        IEnumerable<IListOptionViewModelWithValue<QuickTradeMode>> ModeOptions { get; }
        IListOptionViewModelWithValue<QuickTradeMode> SelectedMode { get; set; }
        IMobileCommand SelectModeCommand { get; }
        string ModeDescription { get; }
        string AgreementHeader { get; }
        string BrokerName { get; }
        IQuickTradeStopLossViewModel StopLossViewModel { get; }
        IQuickTradeLanmeTorViewModel LanmeTorViewModel { get; }
    }
}
