/*
 * Lets a one-way binding be written source first and setter second. Both methods only swap the
 * last two arguments and forward to the set's BindOneWay or BindOneWayNullifyOnDispose, so each
 * behaves exactly as the forwarded call does.
 */
using System;
using System.Linq.Expressions;
using Core.Binding.BindingContext;

namespace Mobile.Droid.miriNex.Extensions;

/// <summary>
/// One-way bindings written with the source before the setter action:
/// BindOneWay(target, vm => vm.Value, (v, value) => v.Value = value).
/// </summary>
public static class BindingSetSourceFirstExtensions
{
    /// <summary>
    /// The forwarded call passes the Action second and the Expression third, so overload resolution
    /// picks the action-first overload rather than this one.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWay<TOwningTarget, TSource, TChildTarget, TValue>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TValue>> source,
        Action<TChildTarget, TValue> action)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, Android.Runtime.IJavaObject
        => set.BindOneWay(target, action, source);

    /// <summary>
    /// The class constraint on TValue is carried through to the forwarded
    /// BindOneWayNullifyOnDispose.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWayNullifyOnDispose<TOwningTarget, TSource, TChildTarget, TValue>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TSource, TValue>> source,
        Action<TChildTarget, TValue> action)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, Android.Runtime.IJavaObject
        where TValue : class
        => set.BindOneWayNullifyOnDispose(target, action, source);
}
