using Android.Text;
using Core.Binding.Converters;
using Java.Lang;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// A quote as the text of a price field: the price with the symbol's digits; empty text when there
/// is no quote. The result is spannable so callers can style parts of it.
/// </summary>
public sealed class QuoteToFormattedStringConverter : ValueConverter<Quote?, ICharSequence>
{
    public static readonly QuoteToFormattedStringConverter Instance = new();

    private QuoteToFormattedStringConverter()
    {
    }

    /// <summary>
    /// Public so that code can call it directly without a binding, with the same result as the
    /// binding.
    /// </summary>
    public ICharSequence Convert(Quote? value) => new SpannableString(value?.GetFormattedPrice() ?? string.Empty);

    protected override ICharSequence TypedConvert(Quote? value, object parameter) => Convert(value);
}
