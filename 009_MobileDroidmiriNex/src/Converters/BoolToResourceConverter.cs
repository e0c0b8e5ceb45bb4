/*
 * Chooses between two integers, such as resource ids, given in the binding parameter, based on a
 * boolean source value.
 */
using System;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BoolToResourceConverter : ValueConverter<bool, int>
{
    private BoolToResourceConverter()
    {
    }

    /// <summary>
    /// The parameter must be a BoolToIntConverterValues. For example, new
    /// BoolToIntConverterValues(10, 20) with true gives 10 and with false gives 20.
    /// </summary>
    protected override int TypedConvert(bool value, object parameter)
    {
        // A null parameter, or one of any other type, throws ArgumentNullException.
        if (parameter is not BoolToIntConverterValues values)
        {
            throw new ArgumentNullException(nameof(parameter));
        }

        return value ? values.TrueValue : values.FalseValue;
    }

    public static readonly BoolToResourceConverter Instance = new BoolToResourceConverter();
}
