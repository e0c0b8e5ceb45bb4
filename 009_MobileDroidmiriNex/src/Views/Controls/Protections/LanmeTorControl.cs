/*
 * Protection control whose only customization is its header, taken from the localized LanmeTor
 * string; everything else comes from ProtectionControl.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.ViewModels.Controls.Base;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.Droid.miriNex.Views.Controls.Protections;

[global::Android.Runtime.Register("ctrader.LanmeTorControl")]
public sealed class LanmeTorControl : ProtectionControl<LanmeTorControl, IProtectionViewModel>
{
    public LanmeTorControl(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override string Header => LanmeTor;
}
