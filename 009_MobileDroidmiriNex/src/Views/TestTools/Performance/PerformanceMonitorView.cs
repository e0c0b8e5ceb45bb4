/*
 * Builds the performance test screen from a tracing panel and two DispatcherMonitorView instances,
 * one for the main-thread dispatcher and one for the UI-thread dispatcher. Localize sets the fixed
 * tracing title. CreateBindings hands each child its own sub-view-model as data context, so all
 * per-field binding happens inside the children.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.ViewModels.TestTools.Performance;
using Mobile.Droid.ViewModels.TestTools.Performance.Sampling;
using static Mobile.Droid.miriNex.Resource.Id;
using static Mobile.Droid.miriNex.Resource.Layout;

namespace Mobile.Droid.miriNex.Views.TestTools.Performance;

/// <summary>
/// Register gives this view the Java name "mirinex.PerformanceMonitorView" for use from layouts.
/// </summary>
[Register("mirinex.PerformanceMonitorView")]
public class PerformanceMonitorView : BindableView<PerformanceMonitorView, IPerformanceMonitorViewModel>
{
    protected override int LayoutId { get; } = viewTagAppPerformanceMonitorView;
    
    public PerformanceMonitorView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }
    
    protected override void Localize()
    {
        base.Localize();
        
        // The title is a fixed literal set directly rather than bound, so it does not follow
        // view-model changes.
        TracingTitleTextView.Text = "Tracing";
    }
    
    protected override void CreateBindings(BindingDescriptionSet<PerformanceMonitorView, IPerformanceMonitorViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        
        bindingSet.BindDataContext(SamplingView, vm => vm.SamplingViewModel);

        // The same DispatcherMonitorView type is used twice. The two layout ids below decide which
        // instance shows the main-thread data and which shows the UI-thread data, so swapping the
        // ids swaps the panels.
        bindingSet.BindDataContext(MainThreadMonitorView, vm => vm.MainThreadMonitorViewModel);

        bindingSet.BindDataContext(UIThreadMonitorView, vm => vm.UIThreadMonitorViewModel);
    }   
    
    private SamplingView SamplingView => FindViewById<SamplingView>(mobileTestToolPerformanceMonitorTracingView);
    
    private TextView TracingTitleTextView => FindViewById<TextView>(mobileTestToolPerformanceMonitorTracingTitle);
    
    private DispatcherMonitorView MainThreadMonitorView => FindViewById<DispatcherMonitorView>(mobileTestToolPerformanceMonitorView);
    
    private DispatcherMonitorView UIThreadMonitorView => FindViewById<DispatcherMonitorView>(mobileTestToolPerformanceMonitorUIView);
}
