/*
 * Marker for an open a element, holding its href alongside the inherited style.
 */
using Org.Xml.Sax;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles
{
    internal class AHtmlTag : HtmlTag
    {
        public AHtmlTag(IAttributes attributes) : base(attributes)
        {
            Href = attributes?.GetValue("href");
        }

        public string? Href { get; }
    }
}
