/*
 * Marker span for an open styled element, holding its style attribute until the element closes.
 */
using Org.Xml.Sax;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles
{
    internal class HtmlTag : Java.Lang.Object
    {
        public HtmlTag(IAttributes attributes)
        {
            Style = attributes?.GetValue("style");
        }

        public string? Style { get; set; }
    }
}
