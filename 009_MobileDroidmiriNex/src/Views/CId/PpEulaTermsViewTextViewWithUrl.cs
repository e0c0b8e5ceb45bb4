/*
 * A text view that turns a pattern with numbered placeholders into one sentence in which each
 * placeholder becomes a clickable link. Four setters store the pattern and three link texts, and
 * each one calls SetText. SetText does nothing until all four are present. Formatting errors are
 * logged instead of thrown, so the previous text stays on screen. Taps go through handler methods
 * that read the command properties at click time.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidX.AppCompat.Widget;
using Core.Binding.Attributes;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Core.Binding.Core;
using Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles;

namespace Mobile.Droid.miriNex.Views.CId;

[Android.Runtime.Register("mirinex.PpEulaTermsViewTextViewWithUrl")]
public sealed class PpEulaTermsViewTextViewWithUrl : AppCompatTextView
{
    public PpEulaTermsViewTextViewWithUrl(Context context) : base(context)
    {
    }
        
    public PpEulaTermsViewTextViewWithUrl(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    /// <summary>
    /// Because the handlers read these properties only when clicked, a command assigned after the
    /// text is built still takes effect.
    /// </summary>
    [SetToNullAfterBinding]
    public IMobileCommand? EULACommand { get; set; }

    [SetToNullAfterBinding]
    public IMobileCommand? PrivacyPolicyCommand { get; set; }

    [SetToNullAfterBinding]
    public IMobileCommand? TermsOfServiceCommand { get; set; }

    private string? _pattern;
    private string? _eulaPlaceholder;
    private string? _privacyPolicyPlaceholder;
    private string? _termsOfServicePlaceholder;

    public void SetPattern(string value)
    {
        _pattern = value;
        SetText();
    }

    public void SetEulaPlaceholder(string value)
    {
        _eulaPlaceholder = value;
        SetText();
    }

    public void SetPrivacyPolicyPlaceholder(string value)
    {
        _privacyPolicyPlaceholder = value;
        SetText();
    }

    public void SetTermsOfServicePlaceholder(string value)
    {
        _termsOfServicePlaceholder = value;
        SetText();
    }

    private void SetText()
    {
        // The setters can be called in any order; rendering waits for the last missing value.
        if (_pattern is null || _eulaPlaceholder is null || _privacyPolicyPlaceholder is null || _termsOfServicePlaceholder is null)
        {
            return;
        }

        try
        {
            // Index 0 maps to the EULA, 1 to the privacy policy and 2 to the terms of service.
            SetFormattedText(_pattern,
                (0, _eulaPlaceholder, HandleEulaUrlClicked),
                (1, _privacyPolicyPlaceholder, HandlePrivacyPolicyClicked),
                (2, _termsOfServicePlaceholder, HandleTermsOfServiceClicked));
        }
        catch (Exception ex)
        {
            // Only the pattern and the EULA text go into the log, next to the exception.
            var log = Core.Tools.Application.Instrumentation.Log.LoggerFactory.GetClassLogger(nameof(PpEulaTermsViewTextViewWithUrl));
            log.Info($"pattern: `{_pattern}` placeholder: `{_eulaPlaceholder}`");                            
            log.Info(ex);
            log.DevError("Exception during setting text with url");
        }
    }

    private void SetFormattedText(string pattern, params (int placeholderIndex, string placeholder, Action action)[] placeholders)
    {
        // Matches a brace-wrapped run of digits, such as {2}; group 1 holds the number.
        string placeholderRegex = "\\{([0-9]+)\\}";
        var placeholderMatches = Regex.Matches(pattern, placeholderRegex);

        // Every distinct index used in the pattern needs an entry, but unused entries are allowed:
        // "{0} and {3}" throws, and "{0} only" passes. A digit run too large for int makes
        // int.Parse throw OverflowException, which SetText catches.
        if (!placeholderMatches.Select(m => int.Parse(m.Groups[1].Value)).Distinct().ToList().All(i => placeholders.Any(p => p.placeholderIndex == i)))
        {
            throw new ArgumentException("Invalid placeholders");
        }

        // Builds the result by copying literal text between matches and inserting a link span at
        // each match, tracking the end of the previous match in lastEnd.
        var builder = new SpannableStringBuilder();
        var lastEnd = 0;

        foreach (Match match in placeholderMatches)
        {
            var start = match.Index;
            if (start > lastEnd)
            {
                builder.Append(pattern.Substring(lastEnd, start - lastEnd));
            }

            var placeholderIndex = int.Parse(match.Groups[1].Value);
            // First cannot fail here because of the earlier check; a placeholder repeated in the
            // pattern produces the same link twice.
            var placeholder = placeholders.First(p => p.placeholderIndex == placeholderIndex);
            var placeholderSpannable = new SpannableString(placeholder.placeholder);
            var urlSpan = new ActionUrlSpan(placeholder.placeholder, placeholder.action, null, true);
            // ExclusiveExclusive keeps text inserted at either edge of the span out of the link.
            placeholderSpannable.SetSpan(urlSpan, 0, placeholder.placeholder.Length, SpanTypes.ExclusiveExclusive);
            builder.Append(placeholderSpannable);

            lastEnd = start + match.Length;
        }

        // Copies any literal text after the last placeholder.
        if (lastEnd < pattern.Length)
        {
            builder.Append(pattern.Substring(lastEnd));
        }

        var spannableString = new SpannableString(builder);
        // LinkMovementMethod lets the clickable spans receive taps.
        MovementMethod = LinkMovementMethod.Instance;
        TextFormatted = spannableString;
        Gravity = GravityFlags.Center;
    }

    private void HandleEulaUrlClicked()
    {
        // With no command bound, tapping the link does nothing.
        EULACommand?.Execute();
    }

    private void HandlePrivacyPolicyClicked()
    {
        PrivacyPolicyCommand?.Execute();
    }

    private void HandleTermsOfServiceClicked()
    {
        TermsOfServiceCommand?.Execute();
    }
}
