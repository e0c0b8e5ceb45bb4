/*
 * Turns any source value into a view state by running the caller's predicate and converting its
 * bool through ToViewState.
 */
using System;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Converters;

public sealed class VisibilityExpressionConverter<TSourceProperty> : ValueConverter<TSourceProperty, ViewStates>
{
    private readonly Func<TSourceProperty, bool> _convertExpression;

    public VisibilityExpressionConverter(Func<TSourceProperty, bool> convertExpression)
    {
        // The predicate is fixed at construction and runs again on every conversion.
        _convertExpression = convertExpression;
    }

    protected override ViewStates TypedConvert(TSourceProperty value, object parameter)
        => _convertExpression(value).ToViewState();
}
