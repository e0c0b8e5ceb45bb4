/*
 * Checks whether a URL is allowed, given either as a string or as a Uri.
 */
using System;

namespace Mobile.Infrastructure.WebView
{
    public interface IUrlValidator
    {
        bool IsAllowedUrl(string url);

        bool IsAllowedUrl(Uri uri);
    }
}
