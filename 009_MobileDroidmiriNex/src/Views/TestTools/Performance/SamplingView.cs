/*
 * Backs the sampling section of the performance test tool. The base view inflates the layout.
 * Localize sets the switch caption after the base localization runs. CreateBindings ties the
 * switch two-way to the view model's IsSampling and the text view one-way to its Samples text.
 * Both controls are looked up by id on every access to their properties.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.ViewModels.TestTools.Performance.Sampling;
using static Mobile.Droid.miriNex.Resource.Id;
using static Mobile.Droid.miriNex.Resource.Layout;

namespace Mobile.Droid.miriNex.Views.TestTools.Performance;

/// <summary>
/// The tracing section of the performance monitor: a switch that turns sampling on and off, and the
/// slowest samples so far.
/// </summary>
[Register("mirinex.SamplingView")]
public class SamplingView : BindableView<SamplingView, ISamplingViewModel>
{
    protected override int LayoutId { get; } = viewTagAppPerformanceSamplingView;

    public SamplingView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    protected override void Localize()
    {
        base.Localize();

        SamplingSwitch.Text = "Sample slow work";
    }

    protected override void CreateBindings(BindingDescriptionSet<SamplingView, ISamplingViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // Two-way, so flipping the switch writes IsSampling back, and a change made in the view
        // model moves the switch.
        bindingSet.BindChecked(SamplingSwitch, vm => vm.IsSampling, BindingMode.TwoWay);

        bindingSet.BindText(SamplesTextView, vm => vm.Samples);
    }

    private SwitchMaterial SamplingSwitch => FindViewById<SwitchMaterial>(mobileTestToolSamplingSwitch);

    private TextView SamplesTextView => FindViewById<TextView>(mobileTestToolSamplingSamples);
}
