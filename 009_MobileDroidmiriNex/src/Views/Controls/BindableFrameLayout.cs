/*
 * Base class for frame layouts bound to a view model whose children are created in code. The
 * layout owns its AndroidBindingContext and binding behavior directly instead of going through a
 * layout core. A flag records whether the view is attached, so the detach hook only follows a
 * matching attach.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.MemoryProfiling;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.CoreBinding.Views;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// A frame layout whose children are made in code rather than inflated: the constructor calls
/// AddSubviews and ApplyStyles, then binds the view to its DataContext through a binding behavior.
/// Dispose removes the subviews again.
/// </summary>
public abstract class BindableFrameLayout<TView, TViewModel> : FrameLayout, IBindable<TViewModel>, ILayoutInflaterHolder
    where TView : BindableFrameLayout<TView, TViewModel>
    where TViewModel : class
{
    private readonly AndroidBindingContext _bindingContext;
    private IBindingBehavior _bindingBehavior;
    private bool _isAttachedToWindow;

    protected BindableFrameLayout(Context context, IAttributeSet attributeSet)
        : base(context, attributeSet)
    {
        MemoryMonitorService.Add(this);
        _bindingContext = new AndroidBindingContext(this);

        // Both hooks run inside the base constructor, before the subclass constructor body, so
        // they must not rely on subclass fields set there.
        AddSubviews();
        ApplyStyles();

        // If no factory is registered, the binding behavior stays null and the view is never
        // bound; Dispose allows for that.
        _bindingBehavior = DroidInfrastructureServices.BindingBehaviorFactory?.Create<TView, TViewModel>((TView)this);
    }

    public IBindingContext BindingContext => _bindingContext;

    LayoutInflater ILayoutInflaterHolder.LayoutInflater => LayoutInflater.From(Context);

    [Core.Binding.Attributes.SetToNullAfterBinding]
    public TViewModel DataContext
    {
        get => (TViewModel)BindingContext.DataContext;
        set => BindingContext.DataContext = value;
    }

    public virtual BindMode Prebind(TViewModel viewModel) => BindMode.Normal;

    void IBindable<TViewModel>.CreateBindings(IBindingSet bindingSet)
    {
        CreateBindings(((BindingSetWrapper<TView, TViewModel>)bindingSet).BindingSet);
    }

    protected virtual void CreateBindings(BindingDescriptionSet<TView, TViewModel> bindingSet)
    {
    }

    protected abstract void AddSubviews();

    protected abstract void RemoveSubviews();

    protected virtual void ApplyStyles()
    {
    }

    protected virtual void OnLayoutAttachedToWindow()
    {
    }

    protected virtual void OnLayoutDetachedFromWindow()
    {
    }

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        _isAttachedToWindow = true;
        OnLayoutAttachedToWindow();
    }

    protected override void OnDetachedFromWindow()
    {
        // Detach can arrive without a preceding attach. The flag keeps OnLayoutDetachedFromWindow
        // paired with an earlier OnLayoutAttachedToWindow.
        if (_isAttachedToWindow)
            OnLayoutDetachedFromWindow();

        _isAttachedToWindow = false;
        base.OnDetachedFromWindow();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _bindingBehavior?.Dispose();
            // Nulled so a second Dispose does not dispose the behavior again; RemoveSubviews still
            // runs on every disposing call.
            _bindingBehavior = null;
            RemoveSubviews();
        }

        base.Dispose(disposing);
    }

    ~BindableFrameLayout()
    {
        MemoryMonitorService.Remove();
    }
}
