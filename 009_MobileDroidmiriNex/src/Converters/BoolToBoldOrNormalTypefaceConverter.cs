/*
 * Turns a boxed boolean into a bold or normal default Typeface for text bindings. Conversion works
 * one way only.
 */
using System;
using Android.Graphics;
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BoolToBoldOrNormalTypefaceConverter : ValueConverter<object, object>
{
    private BoolToBoldOrNormalTypefaceConverter()
    {
    }
    protected override object TypedConvert(object value, object parameter)
    {
        // The static object.Equals is true only for a boxed bool true. Null, false or a value of
        // any other type gives the normal style.
        return Typeface.DefaultFromStyle(Equals(value, true) ? TypefaceStyle.Bold : TypefaceStyle.Normal);
    }

    /// <summary>
    /// Converting back is not supported and always throws.
    /// </summary>
    protected override object TypedConvertBack(object value, object parameter)
    {
        throw new NotSupportedException();
    }

    public static readonly BoolToBoldOrNormalTypefaceConverter Instance = new BoolToBoldOrNormalTypefaceConverter();
}
