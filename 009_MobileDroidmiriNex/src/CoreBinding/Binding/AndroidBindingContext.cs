/*
 * Android binding context that holds the inflater used to build views from layout resources. While
 * a layout is being inflated, it registers itself on a binding-context stack. It reports its
 * creation to the memory monitor, and its finalizer reports its collection.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Mobile.Domain.MemoryProfiling;
using Mobile.Droid.miriNex.CoreBinding.Views;

namespace Mobile.Droid.miriNex.CoreBinding.Binding;

public class AndroidBindingContext : BindingContext, IAndroidBindingContext
{
    /// <summary>
    /// Adding to the memory monitor here pairs with the Remove in the finalizer.
    /// </summary>
    public AndroidBindingContext(ILayoutInflaterHolder layoutInflaterHolder, object source = null)
        : base(source)
    {
        LayoutInflaterHolder = layoutInflaterHolder;

        MemoryMonitorService.Add(this);
    }

    public ILayoutInflaterHolder LayoutInflaterHolder { get; }

    public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
    {
        return CommonInflate(resourceId, viewGroup, attachToRoot);
    }

    /// <summary>
    /// The registration lasts only for the Inflate call. The using block disposes it even if
    /// inflation throws, so later inflations do not see this context.
    /// </summary>
    private View CommonInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
    {
        using (new BindingContextStackRegistration<IAndroidBindingContext>(this))
        {
            return LayoutInflaterHolder.LayoutInflater.Inflate(resourceId, viewGroup, attachToRoot).NotNull();
        }
    }

    /// <summary>
    /// Data-context changes are passed to the base class only when RaiseOnDataContextChange is set.
    /// The pass-through is wrapped in a trace measurement.
    /// </summary>
    protected override void OnDataContextChange()
    {
        if (RaiseOnDataContextChange)
        {
            using (SystemTrace.Measure())
            {
                base.OnDataContextChange();
            }
        }
    }

    #region Garbage collection check

    /// <summary>
    /// Runs only when the garbage collector finalizes this context.
    /// </summary>
    ~AndroidBindingContext()
    {
        MemoryMonitorService.Remove();
    }

    #endregion
}
