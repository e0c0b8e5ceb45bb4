using Android.Views;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Gone when the value equals the converter parameter, visible otherwise.
/// </summary>
public sealed class EqualToGoneConverter : ValueConverter<object, ViewStates>
{
    public static readonly EqualToGoneConverter Instance = new();

    private EqualToGoneConverter()
    {
    }

    protected override ViewStates TypedConvert(object value, object parameter)
        => Equals(value, parameter) ? ViewStates.Gone : ViewStates.Visible;
}
