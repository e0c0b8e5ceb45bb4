/*
 * Turns a property expression into a setter closure and hands it to the set's action-based
 * BindOneWay, so the binding machinery itself is unchanged. The expression is read once, when the
 * binding is declared. Each later source change only calls PropertyInfo.SetValue on the captured
 * property. The owner overload also evaluates the expression to find the object to bind. The child
 * overloads take that object as an argument and reach the property through GetProperty.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Android.Runtime;
using Core.Binding.BindingContext;
using Core.Binding.Combiners;

namespace Mobile.Droid.miriNex.Extensions;

/// <summary>
/// One-way bindings written with the target property as an expression (v => v.Price, or
/// () => Price for the owning view itself) instead of a setter action. The property is set
/// through reflection each time the source changes.
/// </summary>
public static class BindingSetOneWayPropertyExtensions
{
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWay<TOwningTarget, TSource, TValue>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        Expression<Func<TValue>> ownerProperty,
        Expression<Func<TSource, TValue>> source)
        where TOwningTarget : class, IBindingContextOwner, IJavaObject
    {
        // The body must be a direct member access; a method call or any other shape fails this
        // cast with InvalidCastException.
        var member = (MemberExpression)ownerProperty.Body;
        // Compiling and running only the instance part of the expression yields the object that
        // owns the property; for () => Price written inside a view, that is the view itself. The
        // result must be a TOwningTarget, or the cast throws.
        var owner = (TOwningTarget)Expression.Lambda<Func<object>>(Expression.Convert(member.Expression!, typeof(object))).Compile()();
        // A field access instead of a property fails this cast.
        var property = (PropertyInfo)member.Member;

        return set.BindOneWay(owner, (target, value) => property.SetValue(target, value), source);
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWay<TOwningTarget, TSource, TChildTarget, TValue>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TChildTarget, TValue>> targetProperty,
        Expression<Func<TSource, TValue>> source)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, IJavaObject
    {
        var property = GetProperty(targetProperty);
        return set.BindOneWay(target, (t, value) => property.SetValue(t, value), source);
    }

    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWay<TOwningTarget, TSource, TChildTarget, TSourceValue, TValue>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Expression<Func<TChildTarget, TValue>> targetProperty,
        Expression<Func<TSource, TSourceValue>> source,
        Func<TSourceValue, TValue> convert)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, IJavaObject
    {
        var property = GetProperty(targetProperty);
        // convert runs on every update, between reading the source value and calling SetValue.
        return set.BindOneWay(target, (t, value) => property.SetValue(t, convert(value)), source);
    }

    /// <summary>
    /// Two source values combined into the value the action receives.
    /// </summary>
    public static BindingDescriptionSet<TOwningTarget, TSource> BindOneWay<TOwningTarget, TSource, TChildTarget, TSourceProperty1, TSourceProperty2, TTarget>(this BindingDescriptionSet<TOwningTarget, TSource> set,
        TChildTarget target,
        Action<TChildTarget, TTarget> action,
        Expression<Func<TSource, TSourceProperty1>> sourceExpression1,
        Expression<Func<TSource, TSourceProperty2>> sourceExpression2,
        ValueCombiner<TSourceProperty1, TSourceProperty2, TTarget> combiner)
        where TOwningTarget : class, IBindingContextOwner
        where TChildTarget : class, IJavaObject
    {
        // Only reorders the arguments for BindOneWayCombining, which takes the combiner before the
        // two source expressions.
        return set.BindOneWayCombining(target, action, combiner, sourceExpression1, sourceExpression2);
    }

    private static PropertyInfo GetProperty<TTarget, TValue>(Expression<Func<TTarget, TValue>> targetProperty)
    {
        // When the property type differs from TValue, for example an int property with TValue
        // inferred as object, the compiler wraps the access in a Convert node. Unwrapping it
        // exposes the member access underneath.
        var body = targetProperty.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : targetProperty.Body;
        return (PropertyInfo)((MemberExpression)body).Member;
    }
}
