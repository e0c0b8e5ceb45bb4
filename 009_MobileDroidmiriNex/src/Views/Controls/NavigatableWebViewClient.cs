/*
 * A WebViewClient that keeps the default behaviour and adds only a public parameterless
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Android.Webkit;

namespace Mobile.Droid.miriNex.Views.Controls
{
    public class NavigatableWebViewClient : WebViewClient
    {
        public NavigatableWebViewClient()
        {
        }
    }
}
