/*
 * Intercepts SAX parsing inside the platform HTML converter so that custom tags can be handled.
 * The converter calls HandleTag for a tag it does not recognize. That first call stores the output
 * buffer, saves the reader's current content handler and installs this object in its place. From
 * then on every SAX event passes through here. Element starts and ends go first to HtmlTagHandler
 * and are forwarded to the saved handler only when it declines them. All other events are
 * forwarded unchanged.
 */
using System;
using Android.Runtime;
using Android.Text;
using Android.Text.Html;
using Java.Interop;
using Org.Xml.Sax;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView
{
    public class HtmlContentHandler : Java.Lang.Object, ITagHandler, IJavaObject, IDisposable, IJavaPeerable, IContentHandler
    {
        private readonly HtmlTagHandler _tagHandler;
        private IContentHandler _contentHandler;
        private IEditable _spannableStringBuilder;

        public HtmlContentHandler(HtmlTagHandler tagHandler)
        {
            _tagHandler = tagHandler;
        }

        public void Characters(char[] ch, int start, int length)
        {
            _contentHandler.Characters(ch, start, length);
        }

        public void EndDocument()
        {
            _contentHandler.EndDocument();
        }

        public void EndElement(string uri, string localName, string qName)
        {
            // A true result skips the framework's own end-of-element processing for this tag.
            if (!_tagHandler.TryToHandleClosingTag(localName, _spannableStringBuilder))
            {
                _contentHandler.EndElement(uri, localName, qName);
            }
        }

        public void EndPrefixMapping(string prefix)
        {
            _contentHandler.EndPrefixMapping(prefix);
        }

        public void IgnorableWhitespace(char[] ch, int start, int length)
        {
            _contentHandler.IgnorableWhitespace(ch, start, length);
        }

        public void ProcessingInstruction(string target, string data)
        {
            _contentHandler.ProcessingInstruction(target, data);
        }

        public void SetDocumentLocator(ILocator locator)
        {
            _contentHandler.SetDocumentLocator(locator);
        }

        public void SkippedEntity(string name)
        {
            _contentHandler.SkippedEntity(name);
        }

        public void StartDocument()
        {
            _contentHandler.StartDocument();
        }

        /// <summary>
        /// A true result skips the framework's own start-of-element processing, so it applies none
        /// of its formatting to this element.
        /// </summary>
        public void StartElement(string uri, string localName, string qName, IAttributes attributes)
        {
            if (!_tagHandler.TryToHandleOpeningTag(localName, _spannableStringBuilder, attributes))
            {
                _contentHandler.StartElement(uri, localName, qName, attributes);
            }
        }

        public void StartPrefixMapping(string prefix, string uri)
        {
            _contentHandler.StartPrefixMapping(prefix, uri);
        }

        /// <summary>
        /// Later calls arrive through forwarded events. Without this guard the object would save
        /// itself as the delegate and forward events to itself without end.
        /// </summary>
        public void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader)
        {
            if (_contentHandler != null)
            {
                return;
            }

            _spannableStringBuilder = output;
            _contentHandler = xmlReader.ContentHandler;
            xmlReader.ContentHandler = this;
        }
    }
}
