/*
 * Maps a CSS style attribute string to Android spans, limited to underline, italic and bold. Each
 * check only tests that the property name and its value both appear somewhere in the string, using
 * case-sensitive matching. Declarations are not parsed, so "font-weight: 700" is not treated as
 * bold.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Text.Style;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView
{
    public static class SpansListFromHtmlTagStylesAttributeGenerator
    {
        private const string TextDecorationHtmlStyle = "text-decoration";
        private const string TextDecorationUnderlineHtmlStyleValue = "underline";
        private const string FontStyleHtmlStyle = "font-style";
        private const string FontStyleItalicHtmlStyleValue = "italic";
        private const string FontWeightHtmlStyle = "font-weight";
        private const string FontWeightBoldHtmlStyleValue = "bold";

        /// <summary>
        /// Used before an element is marked, so a style that would produce no span leaves the
        /// element to the framework.
        /// </summary>
        public static bool ContainsStylesToGenerate(string style)
        {
            return ContainsUnderline(style) || ContainsItalic(style) || ContainsBold(style);
        }

        public static List<Java.Lang.Object> Generate(string? style)
        {
            // A null style gives an empty list.
            var spanList = new List<Java.Lang.Object>();
            if (ContainsUnderline(style))
            {
                spanList.Add(new UnderlineSpan());
            }

            // Bold and italic together become a single span. For example, "font-style: italic;
            // font-weight: bold" yields one BoldItalic StyleSpan rather than two.
            if (ContainsBold(style) && ContainsItalic(style))
            {
                spanList.Add(new StyleSpan(TypefaceStyle.BoldItalic));
            }
            else if (ContainsItalic(style))
            {
                spanList.Add(new StyleSpan(TypefaceStyle.Italic));
            }
            else if (ContainsBold(style))
            {
                spanList.Add(new StyleSpan(TypefaceStyle.Bold));
            }

            return spanList;
        }

        private static bool ContainsUnderline(string? style)
        {
            return style is { } && style.Contains(TextDecorationHtmlStyle) && style.Contains(TextDecorationUnderlineHtmlStyleValue);
        }

        private static bool ContainsItalic(string? style)
        {
            return style is { } && style.Contains(FontStyleHtmlStyle) && style.Contains(FontStyleItalicHtmlStyleValue);
        }

        private static bool ContainsBold(string? style)
        {
            return style is { } && style.Contains(FontWeightHtmlStyle) && style.Contains(FontWeightBoldHtmlStyleValue);
        }
    }
}
