/*
 * Link span for anchors from HTML. A click opens its URL with a view intent and tags the intent
 * with this app's package name through the browser application-id extra. If no installed app can
 * handle the URL, the exception is logged instead of propagating.
 */
using Android.Content;
using Android.Net;
using Android.Text.Style;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles
{
    public class AHtmlTagURLSpan : URLSpan
    {
        private readonly string? _url;
        private static readonly Core.Tools.Application.Instrumentation.Log.ILogger _logger = Core.Tools.Application.Instrumentation.Log.LoggerFactory.GetClassLogger("AHtmlTagURLSpan");

        public AHtmlTagURLSpan(string? url) : base(url)
        {
            _url = url;
        }

        public override void OnClick(View? widget)
        {
            var openLinkIntent = new Intent(Intent.ActionView, Uri.Parse(_url));
            openLinkIntent.PutExtra("com.android.browser.application_id", widget.Context.PackageName);
            try
            {
                widget.Context.StartActivity(openLinkIntent);
            }
            catch (ActivityNotFoundException e)
            {
                _logger.Info(e, "Browser opening failed on link click");
            }
        }
    }
}
