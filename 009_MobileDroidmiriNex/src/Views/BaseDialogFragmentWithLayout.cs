/*
 * Hosts a layout-based view model dialog. OnCreateDialog inflates LayoutId with no parent and
 * stores it in _view, which backs the View override. It then calls OnLayoutCreated and wraps the
 * view in a Material alert dialog that cancels on an outside touch. Binding setup goes from the
 * IBindable entry to CreateBindingsInternal, which unwraps the binding set and hands it to the
 * virtual CreateBindings together with that view.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Google.Android.Material.Dialog;
using Mobile.Domain.MemoryProfiling;
using Mobile.Droid.miriNex.Infrastructure.Views;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.Droid.miriNex.Views;

public abstract class BaseDialogFragmentWithLayout<TViewModel> : BaseDialogFragment<TViewModel>, IBindable<TViewModel> 
    where TViewModel:class, IDialogViewModel
{
    private View _view;

    protected abstract int LayoutId { get; }
    public override View View => _view;

    void IBindable<TViewModel>.CreateBindings(IBindingSet bindingSet)
    {
        CreateBindingsInternal(bindingSet);
    }

    protected override void CreateBindingsInternal(IBindingSet bindingSet)
    {
        // The cast expects the wrapper built by the behavior from CreateBindingBehavior, with
        // these exact type arguments; any other wrapper type throws InvalidCastException.
        CreateBindings(View, ((BindingSetWrapper<BaseDialogFragmentWithLayout<TViewModel>, TViewModel>)bindingSet).BindingSet);
    }
    
    protected virtual View CreateView(LayoutInflater inflater, ViewGroup container)
    {
        using (SystemTrace.Measure(() => $"{GetType().Name}.CreateView"))
            return inflater.Inflate(LayoutId, container, false);
    }

    // ReSharper disable once VirtualMemberNeverOverridden.Global
    protected virtual void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<TViewModel>, TViewModel> bindingSet)
    {
    }

    protected T FindViewById<T>(int id) where T : View
    {
        // _view is assigned only in OnCreateDialog, so a lookup before that fails loudly instead
        // of returning null.
        if (View == null)
        {
            throw new InvalidOperationException("View doesn't exist");
        }
        return View.FindViewById<T>(id);
    }
    
    protected T RequireViewById<T>(int id) where T : View
    {
        if (View == null)
        {
            throw new InvalidOperationException("View doesn't exist");
        }
        return View.RequireViewById<T>(id);
    }

    ~BaseDialogFragmentWithLayout()
    {
        MemoryMonitorService.Remove();
    }

    protected override IBindingBehavior CreateBindingBehavior()
    {
        return DroidInfrastructureServices.BindingBehaviorFactory.Create<BaseDialogFragmentWithLayout<TViewModel>, TViewModel>(this);
    }
    
    public override Dialog OnCreateDialog(Bundle savedInstanceState)
    {
        var inflater = LayoutInflater.From(Context);
        // _view must be set before OnLayoutCreated so overrides can already find child views
        // through View.
        _view = CreateView(inflater, null);
        OnLayoutCreated();

        Dialog dialog = new MaterialAlertDialogBuilder(Context.NotNull())
            .SetView(_view)
            .NotNull()
            .Create();
        
        dialog.SetCanceledOnTouchOutside(true);

        return dialog;
    }
}
