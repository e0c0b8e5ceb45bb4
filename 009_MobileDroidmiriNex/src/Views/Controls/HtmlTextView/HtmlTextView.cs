/*
 * TextView that renders the HTML assigned to Html as styled, clickable text. Both constructors
 * install HtmlLinkMovementMethod so that a link tap opens its URL, including the constructor the
 * runtime uses to wrap an existing Java instance.
 */
using Android.Content;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView
{
    [global::Android.Runtime.Register("ctrader.HtmlTextView")]
    public class HtmlTextView : TextView
    {
        private string _html;

        public HtmlTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        protected HtmlTextView(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public string Html
        {
            get => _html;
            set
            {
                _html = value;
                // Null HTML leaves the view with empty text.
                TextFormatted = HtmlDroidConverter.ConvertHtmlToSpannedText(_html);
            }
        }

        private void Init()
        {
            MovementMethod = new HtmlLinkMovementMethod();
        }
    }
}
