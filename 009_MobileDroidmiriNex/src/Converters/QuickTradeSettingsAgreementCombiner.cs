using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Core.Binding.Combiners;
using Java.Lang;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The quick trade agreement: the header followed by the broker's name in bold and a full stop. With
/// no broker name the header stands alone.
/// </summary>
public sealed class QuickTradeSettingsAgreementCombiner : ValueCombiner<string, string, ICharSequence>
{
    public static readonly QuickTradeSettingsAgreementCombiner Instance = new QuickTradeSettingsAgreementCombiner();

    private QuickTradeSettingsAgreementCombiner()
    {
    }

    protected override ICharSequence Convert(string header, string brokerName)
    {
        var builder = new SpannableStringBuilder(header ?? string.Empty);
        if (string.IsNullOrEmpty(brokerName))
        {
            return builder;
        }

        builder.Append(" ");
        var start = builder.Length();
        builder.Append(brokerName);
        builder.SetSpan(new StyleSpan(TypefaceStyle.Bold), start, builder.Length(), SpanTypes.ExclusiveExclusive);
        builder.Append(".");
        return builder;
    }
}
