using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Mobile.Domain.MemoryProfiling;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// A plain view that registers itself with the memory monitor when it is made, so leaked chart
/// views show up in the memory report; the finalizer counts them out.
/// </summary>
public class ViewWithMemoryTracking : View
{
    protected ViewWithMemoryTracking(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
        MemoryMonitorService.Add(this);
    }

    public ViewWithMemoryTracking(Context context, IAttributeSet attrs = null) : base(context, attrs)
    {
        MemoryMonitorService.Add(this);
    }

    public ViewWithMemoryTracking(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        MemoryMonitorService.Add(this);
    }

    public ViewWithMemoryTracking(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
    {
        MemoryMonitorService.Add(this);
    }

    ~ViewWithMemoryTracking()
    {
        MemoryMonitorService.Remove();
    }
}
