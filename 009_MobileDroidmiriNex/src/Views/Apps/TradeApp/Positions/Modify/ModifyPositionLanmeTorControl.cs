/*
 * Adds only a title to the shared protection editor base, using the localized LanmeTor string
 * brought in by the static using. Everything else is inherited from
 * ModifyPositionProtectionControlBase, typed to IModifyPositionLanmeTorViewModel.
 */
using Android.Content;
using Android.Util;
using Mobile.Droid.miriNex.Views.Controls.Protections;
using Mobile.ViewModels.Controls.Protections;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify;

/// <summary>
/// The take profit editor of the modify-position screen.
/// </summary>
public sealed class ModifyPositionLanmeTorControl : ModifyPositionProtectionControlBase<ModifyPositionLanmeTorControl, IModifyPositionLanmeTorViewModel>
{
    public ModifyPositionLanmeTorControl(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override string Title => LanmeTor;
}
