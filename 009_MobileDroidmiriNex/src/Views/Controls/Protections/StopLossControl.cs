using Android.Content;
using Android.Runtime;
using Android.Util;
using Mobile.ViewModels.Controls.Base.StopLoss;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.Droid.miriNex.Views.Controls.Protections;

/// <summary>
/// The stop loss of a quick trade or an order. The registered Java name is what layout XML uses to
/// inflate this control.
/// </summary>
[global::Android.Runtime.Register("ctrader.StopLossControl")]
public sealed class StopLossControl : ProtectionControl<StopLossControl, IStopLossViewModel>
{
    public StopLossControl(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override string Header => StopLoss;
}
