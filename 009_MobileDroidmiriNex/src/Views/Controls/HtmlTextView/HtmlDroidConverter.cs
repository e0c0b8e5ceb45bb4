/*
 * Turns an HTML string into styled text with the platform HtmlCompat parser, using
 * HtmlContentHandler as the tag handler. It then strips trailing line feeds. Null input or a null
 * result gives an empty string.
 */
using Android.Text;
using AndroidX.Core.Text;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView
{
    public static class HtmlDroidConverter
    {
        public static ISpanned ConvertHtmlToSpannedText(string html)
        {
            var tagHandler = new HtmlTagHandler();
            if (html is null)
            {
                return new SpannableString("");
            }

            return RemoveTrailingNewLines(HtmlCompat.FromHtml(html, HtmlCompat.FromHtmlSeparatorLineBreakParagraph, null, new HtmlContentHandler(tagHandler)));
        }

        private static ISpanned RemoveTrailingNewLines(ISpanned text)
        {
            if (text is null)
            {
                return new SpannableString("");
            }

            // Paragraph separators can leave line feeds at the end, and each pass removes one
            // until none remain.
            while (TextHasTrailingNewLineSign(text))
            {
                text = (ISpanned)text.SubSequenceFormatted(0, text.Length() - 1);
            }

            return text;
        }

        private static bool TextHasTrailingNewLineSign(ISpanned text)
        {
            return text.Length() > 0 && text.CharAt(text.Length() - 1) == '\n';
        }
    }
}
