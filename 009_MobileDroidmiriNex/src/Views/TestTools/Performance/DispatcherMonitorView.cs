/*
 * Shows one dispatcher's monitoring data: a title, a loading value with a percent sign, and a
 * nested queue-size panel that gets its own view model. The base view inflates the layout named by
 * LayoutId. CreateBindings then links each child view, found by id, to a view-model property.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.ViewModels.TestTools.Performance;
using Mobile.Droid.ViewModels.TestTools.Performance.QueueSize;
using Mobile.ViewModels.Converters;
using static Mobile.Droid.miriNex.Resource.Id;
using static Mobile.Droid.miriNex.Resource.Layout;

namespace Mobile.Droid.miriNex.Views.TestTools.Performance;

/// <summary>
/// Register gives this view the Java name "mirinex.DispatcherMonitorView", so layouts can
/// reference it by that name.
/// </summary>
[Register("mirinex.DispatcherMonitorView")]
public class DispatcherMonitorView : BindableView<DispatcherMonitorView, IDispatcherMonitorViewModel>
{
    protected override int LayoutId { get; } = viewTagAppPerformanceDispatcherMonitorView;

    public DispatcherMonitorView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }
    
    protected override void CreateBindings(BindingDescriptionSet<DispatcherMonitorView, IDispatcherMonitorViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // Passes the nested view model down as the child's data context, so QueueSizeView does its
        // own bindings against it.
        bindingSet.BindDataContext(QueueSizeView, vm => vm.QueueSizeViewModel);
        
        bindingSet.BindText(TitleTextView, vm => vm.Title);

        // The value goes through StringFormatConverter with the "{0}%" format, so a Loading of 42
        // is shown as "42%".
        bindingSet.BindText(LoadingTextView, vm => vm.LoadingViewModel.Loading, StringFormatConverter.Instance, "{0}%");
    }
    
    /// <summary>
    /// These accessors look the child up by id on each use instead of caching it, so each id must
    /// exist in the inflated layout.
    /// </summary>
    private QueueSizeView QueueSizeView => FindViewById<QueueSizeView>(mobileTestToolMonitorViewQueueSizeView);
    
    private TextView TitleTextView => FindViewById<TextView>(mobileTestToolMonitorTitle);
    
    private TextView LoadingTextView => FindViewById<TextView>(mobileTestToolMonitorLoading);
}
