/*
 * Handles anchor elements while HTML is turned into styled text. An opening a tag leaves a
 * zero-length AHtmlTag mark that carries the href and style attributes. The matching closing tag
 * replaces that mark with a link span plus any style spans, covering the text read in between.
 */
using Android.Text;
using Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles;
using Org.Xml.Sax;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView
{
    public class AHtmlTagHandler
    {
        private const string ATag = "a";

        public bool TryToHandleOpeningTag(string tag, IEditable output, IAttributes attributes)
        {
            if (tag == ATag)
            {
                HtmlHandlerSpansHelper.MarkTagWithClass(output, new AHtmlTag(attributes));
                return true;
            }
            return false;
        }

        public bool HandleClosingTag(string tag, IEditable output)
        {
            if (tag == ATag)
            {
                ProcessAHtmlTagEnd(output);
                return true;
            }
            return false;
        }

        private static void ProcessAHtmlTagEnd(IEditable output)
        {
            // The open mark found here supplies both the href and the style used to build the
            // replacement spans.
            var spanList = GetSpans(HtmlHandlerSpansHelper.GetLastMarkedPositionSpanOf<AHtmlTag>(output));
            HtmlHandlerSpansHelper.SetSpansFor<AHtmlTag>(output, spanList.ToArray());
        }

        /// <summary>
        /// The link span comes first, then the underline or bold/italic spans built from the a
        /// element's own style attribute.
        /// </summary>
        private static System.Collections.Generic.List<Java.Lang.Object> GetSpans(AHtmlTag aHtmlTag)
        {
            var htmlTags = new System.Collections.Generic.List<Java.Lang.Object>
            {
                new AHtmlTagURLSpan(aHtmlTag.Href)
            };

            htmlTags.AddRange(SpansListFromHtmlTagStylesAttributeGenerator.Generate(aHtmlTag.Style));
            return htmlTags;
        }
    }
}
