/*
 * Builds one-line log text for WebView requests, responses and errors. A null argument gives the
 * literal "null"; otherwise the labelled fields are joined with commas.
 */
using Android.OS;
using Android.Webkit;
using Core.Tools.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class WebClientExtensions
    {
        public static string FormatForLog(this IWebResourceRequest? request)
        {
            if (request is null)
            {
                return "null";
            }

            // A null Url makes ?. yield null, which string.Join writes as an empty field. The
            // method is written with no label.
            return string.Join(", ", new[]
            {
                request.Url?.ToStringOrNullValue("<NULL>"),
                "IsForMainFrame: " + request.IsForMainFrame,
                request.Method,
                "headers: {" + FormatDictionary(request.RequestHeaders) + "}", "IsRedirect: " + GetIsRedirect(request)
            });
        }

        private static string GetIsRedirect(IWebResourceRequest request)
        {
            // IsRedirect exists only from API 24 (N). On older devices, or if reading it throws,
            // the field reads unknown.
            if (Build.VERSION.SdkInt < BuildVersionCodes.N)
            {
                return "unknown";
            }

            try
            {
                return request.IsRedirect.ToString();

            }
            catch (Exception)
            {
                return "unknown";
            }
        }

        /// <summary>
        /// Writes the pairs as key:value separated by commas, with null values written as
        /// &lt;NULL&gt;. For example, two headers give A:1, B:2. The map must be non-null, because
        /// Select throws ArgumentNullException on null.
        /// </summary>
        private static string FormatDictionary(IDictionary<string, string> dictionary) => dictionary
            .Select(kvp => kvp.Key + ":" + kvp.Value.ToStringOrNullValue("<NULL>"))
            .JoinToString(", ");

        public static string FormatForLog(this WebResourceResponse? response)
        {
            if (response is null)
            {
                return "null";
            }

            return string.Join(", ", new[]
            {
                "statusCode: " + response.StatusCode,
                "mimeType: " + response.MimeType,
                "encoding: " + response.Encoding,
                "reasonPhase: " + response.ReasonPhrase,
                "headers: {" + FormatDictionary(response.ResponseHeaders) + "}"
            });
        }

        public static string FormatForLog(this WebResourceError? error)
        {
            if (error is null)
            {
                return "null";
            }

            // Only the code and description are logged.
            return $"ErrorCode: {error.ErrorCode}, Description: {error.Description}";
        }
    }
}
