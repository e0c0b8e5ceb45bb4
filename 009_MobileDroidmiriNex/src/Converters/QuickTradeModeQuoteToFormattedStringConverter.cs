using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Core.Binding.Converters;
using Java.Lang;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// A quote as the price of a quick trade button: the two pip digits are bold, so the part that
/// moves stands out; the digits after the pip (the pipette) stay plain. Empty text when there is
/// no quote.
/// </summary>
public sealed class QuickTradeModeQuoteToFormattedStringConverter : ValueConverter<Quote?, ICharSequence>
{
    public static readonly QuickTradeModeQuoteToFormattedStringConverter Instance = new();

    private QuickTradeModeQuoteToFormattedStringConverter()
    {
    }

    /// <summary>
    /// For example 1.23456 with pips at the fourth digit makes "45" bold.
    /// </summary>
    public ICharSequence Convert(Quote? value)
    {
        var text = value?.GetFormattedPrice() ?? string.Empty;
        var spannable = new SpannableString(text);

        if (value?.DigitsInfo is { } digitsInfo)
        {
            var end = text.Length - System.Math.Max(0, digitsInfo.PointDigits);
            var start = System.Math.Max(0, end - 2);

            if (start < end)
                spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), start, end, SpanTypes.ExclusiveExclusive);
        }

        return spannable;
    }

    protected override ICharSequence TypedConvert(Quote? value, object parameter) => Convert(value);
}
