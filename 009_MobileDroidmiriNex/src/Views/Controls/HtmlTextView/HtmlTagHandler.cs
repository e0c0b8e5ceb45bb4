/*
 * Decides which parsed elements get custom treatment. On an opening tag, a elements go to
 * AHtmlTagHandler. Any other element whose style attribute asks for underline, italic or bold gets
 * an HtmlTag mark. On a closing tag, a elements close their link; otherwise the most recent open
 * HtmlTag mark, if there is one, is replaced by style spans. A true result makes
 * HtmlContentHandler withhold the event from the framework handler.
 */
using Android.Text;
using Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles;
using Org.Xml.Sax;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView
{
    public class HtmlTagHandler
    {
        private readonly AHtmlTagHandler _aHtmlTagHandler;

        public HtmlTagHandler()
        {
            _aHtmlTagHandler = new AHtmlTagHandler();
        }

        public bool TryToHandleOpeningTag(string tag, IEditable output, IAttributes attributes)
        {
            if (_aHtmlTagHandler.TryToHandleOpeningTag(tag, output, attributes))
            {
                return true;
            }

            if (TryToHandleStylesAttribute(output, attributes))
            {
                return true;
            }

            return false;
        }

        public bool TryToHandleClosingTag(string tag, IEditable output)
        {
            if (_aHtmlTagHandler.HandleClosingTag(tag, output))
            {
                return true;
            }

            if (TryToHandleHtmlTagStyles(output))
            {
                return true;
            }

            return false;
        }

        private static bool TryToHandleHtmlTagStyles(IEditable output)
        {
            // The closing tag is not compared with the opener; whichever HtmlTag mark is found
            // last is the one closed.
            HtmlTag? htmlTag = HtmlHandlerSpansHelper.GetLastMarkedPositionSpanOf<HtmlTag>(output);
            if (htmlTag is null)
            {
                return false;
            }

            System.Collections.Generic.List<Java.Lang.Object> spanList = SpansListFromHtmlTagStylesAttributeGenerator.Generate(htmlTag.Style);
            HtmlHandlerSpansHelper.SetSpansFor<HtmlTag>(output, spanList.ToArray());
            return true;
        }

        private static bool TryToHandleStylesAttribute(IEditable output, IAttributes attributes)
        {
            // Elements without a style attribute, or whose style contains nothing this code can
            // render, are left to the framework.
            var styleString = attributes?.GetValue("style");
            if (styleString is null)
            {
                return false;
            }

            if (!SpansListFromHtmlTagStylesAttributeGenerator.ContainsStylesToGenerate(styleString))
            {
                return false;
            }

            HtmlHandlerSpansHelper.MarkTagWithClass(output, new HtmlTag(attributes));
            return true;
        }
    }
}
