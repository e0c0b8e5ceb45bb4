using Android.Content;
using Android.Util;
using Mobile.Droid.miriNex.Views.Controls.Protections;
using Mobile.ViewModels.Controls.Protections;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify;

/// <summary>
/// The stop loss editor of the modify-position screen.
/// </summary>
public sealed class ModifyPositionStopLossControl : ModifyPositionProtectionControlBase<ModifyPositionStopLossControl, IModifyPositionStopLossViewModel>
{
    public ModifyPositionStopLossControl(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override string Title => StopLoss;
}
