/*
 * Displays three queue sizes, labelled high, middle and low priority, under a fixed "Queue Size"
 * title. A parent such as DispatcherMonitorView supplies the view model as data context.
 * CreateBindings then writes each count into its own text view.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.ViewModels.TestTools.Performance.QueueSize;
using static Mobile.Droid.miriNex.Resource.Id;
using static Mobile.Droid.miriNex.Resource.Layout;

namespace Mobile.Droid.miriNex.Views.TestTools.Performance;

/// <summary>
/// Register gives this view the Java name "mirinex.QueueSizeView" for use from layouts.
/// </summary>
[Register("mirinex.QueueSizeView")]
public class QueueSizeView : BindableView<QueueSizeView, IQueueSizeViewModel>
{
    protected override int LayoutId { get; } = viewTagAppPerformanceQueueSizeView;

    public QueueSizeView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    protected override void Localize()
    {
        base.Localize();

        // The heading is set in Localize rather than bound, so it is a constant and needs no
        // view-model property.
        TitleTextView.Text = "Queue Size";
    }

    protected override void CreateBindings(BindingDescriptionSet<QueueSizeView, IQueueSizeViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // Each count binds one-to-one to a text view found by its own id. If two ids pointed at
        // the same view, one value would overwrite the other.
        bindingSet.BindText(HighTextView, vm => vm.High);

        bindingSet.BindText(MiddleTextView, vm => vm.Middle);

        bindingSet.BindText(LowTextView, vm => vm.Low);
    }

    private TextView HighTextView => FindViewById<TextView>(mobileTestToolMonitorHighPriority);
    
    private TextView MiddleTextView => FindViewById<TextView>(mobileTestToolMonitorMidPriority);
    
    private TextView LowTextView => FindViewById<TextView>(mobileTestToolMonitorLowPriority);
    
    private TextView TitleTextView => FindViewById<TextView>(mobileTestToolPerformanceQueueSizeTitle);
}
