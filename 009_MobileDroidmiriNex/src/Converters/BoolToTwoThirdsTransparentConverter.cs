/*
 * Turns a boolean into a view alpha. True gives the two-thirds-transparent value read from a
 * dimension resource, and false gives fully opaque.
 */
using Android.App;
using Android.Util;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BoolToTwoThirdsTransparentConverter : ValueConverter<bool, float>
{
    /// <summary>
    /// This is read once, when the static instance is created, and is reused for every conversion
    /// afterwards.
    /// </summary>
    private readonly float _twoThirdsTransparentAlpha;
    
    private BoolToTwoThirdsTransparentConverter()
    {
        var outValue = new TypedValue();
        // The null-conditional call skips the lookup when Resources is null, leaving outValue as
        // it was constructed.
        Application.Context.Resources?.GetValue(Resource.Dimension.two_third_transparent, outValue, resolveRefs: true);
        _twoThirdsTransparentAlpha = outValue.Float;
    }

    /// <summary>
    /// True returns the resource alpha and false returns 1.
    /// </summary>
    protected override float TypedConvert(bool value, object parameter)
    {
        return value ? _twoThirdsTransparentAlpha : 1;
    }

    public static readonly BoolToTwoThirdsTransparentConverter Instance = new BoolToTwoThirdsTransparentConverter();
}
