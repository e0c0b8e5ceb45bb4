using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Views;

namespace Mobile.Droid.miriNex.CoreBinding.Binding;

/// <summary>
/// A binding context that inflates layouts: views inflated through it find it on the binding
/// context stack while they are created.
/// </summary>
public interface IAndroidBindingContext : IBindingContext
{
    ILayoutInflaterHolder LayoutInflaterHolder { get; }

    View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
}
