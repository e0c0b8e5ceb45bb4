/*
 * Each method here takes the view model expression before the view and only forwards to the call
 * of the same name that takes the view first. It returns whatever that call returns, so calls can
 * be chained on the set. The generic constraints restate those the forwarded calls need. Only
 * BindChecked adds anything: an explicit BindingMode.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Binding.Converters;
using Core.Binding.Core;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Extensions;

namespace Core.Binding.Mvvm;

/// <summary>
/// The binding calls written with the view model's expression first and the view after it, as the target trade view
/// writes them: each passes on to the view-first call of BindingSetExtensions. A switch's checked state is bound both
/// ways here, as its view model's property is the user's choice.
/// </summary>
public static class BindingSetViewModelFirstExtensions
{
    /// <summary>
    /// Binds a child bindable's data context to a view model property. TDataContext must derive
    /// from the child's TControlDataContext, so the property's value fits as the child's data
    /// context.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindDataContext<TOwningTarget, TSource, TDataContext, TControlDataContext>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, TDataContext>> source, IBindable<TControlDataContext> target)
        where TOwningTarget : class, IBindingContextOwner
        where TControlDataContext : class, INotifyPropertyChanged
        where TDataContext : TControlDataContext
        => set.BindDataContext(target, source);

    /// <summary>
    /// TwoWay is fixed here, so unlike the other forwarders the caller cannot pick the mode.
    /// TChildTarget may be any CompoundButton.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindChecked<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, bool>> source, TChildTarget target)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : CompoundButton
        => set.BindChecked(target, source, BindingMode.TwoWay);

    /// <summary>
    /// The action takes the view and a value of the source's type. It is passed on between the
    /// target and the source, which is the order the forwarded call expects.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWay<TOwningTarget, TSource, TChildTarget, TValue>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, TValue>> source, TChildTarget target, Action<TChildTarget, TValue> action)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, Android.Runtime.IJavaObject
        => set.BindOneWay(target, action, source);

    /// <summary>
    /// Takes a plain TextView rather than a generic child type, so every TextView subclass binds
    /// through this one signature.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindText<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, string>> source, TextView target)
        where TOwningTarget : class, IBindingContextOwner
        => set.BindText(target, source);

    /// <summary>
    /// Unlike the single-click variant below, the view here is typed as View rather than as a
    /// generic child type.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindClickAndEnability<TOwningTarget, TSource>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, IMobileCommand>> command, View target)
        where TOwningTarget : class, IBindingContextOwner
        => set.BindClickAndEnability(target, command);

    /// <summary>
    /// Forwards to BindSingleClickAndEnability, which is a different call from
    /// BindClickAndEnability, though both take a command expression and a view.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindSingleClickAndEnability<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, IMobileCommand>> command, TChildTarget target)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
        => set.BindSingleClickAndEnability(target, command);

    /// <summary>
    /// Forwards to BindDoubleClick, with the view typed by TChildTarget.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindDoubleClick<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, IMobileCommand>> command, TChildTarget target)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
        => set.BindDoubleClick(target, command);

    /// <summary>
    /// Boolean source: no converter is taken, so mapping true and false to view states is left to
    /// the forwarded call.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindVisibility<TOwningTarget, TSource, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, bool>> source, TChildTarget target)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
        => set.BindVisibility(target, source);

    /// <summary>
    /// Any other source type needs a ValueConverter to ViewStates. converterParameter defaults to
    /// null and is passed on unchanged.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindVisibility<TOwningTarget, TSource, TSourceProperty, TChildTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TSource, TSourceProperty>> source, TChildTarget target, ValueConverter<TSourceProperty, ViewStates> converter, object converterParameter = null)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : View
        => set.BindVisibility(target, source, converter, converterParameter);
}
