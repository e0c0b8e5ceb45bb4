/*
 * Turns a launch intent into a parameter map. An intent with a data URI yields a single "deeplink"
 * entry; otherwise its string extras are copied.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Infrastructure.Analytic.BranchIO;
using Mobile.Infrastructure.Http;

namespace Mobile.Droid.miriNex.Infrastructure.DeepLinks;

internal class IntentParameterTranslator
{
    private const string BranchLaunchUrlParameterName = "$canonical_url";

    public static IDictionary<string, string> Translate(Intent? intent)
    {
        var uriString = intent?.Data?.ToString();
        if (!string.IsNullOrWhiteSpace(uriString))
        {
            // Branch must be enabled, the string must parse as an absolute URI, and the path must
            // be non-empty; if any of these fails, the raw URI string is returned unchanged.
            if (!(DroidBranchService.IsEnabled
                  && Uri.TryCreate(uriString.NotNull(), UriKind.Absolute, out Uri? launchUri)
                  && launchUri != null && !launchUri.AbsolutePath.IsNullOrEmpty()))
            {
                return new Dictionary<string, string> { { "deeplink", uriString.NotNull() } };
            }

            if (launchUri.Query.Contains("://"))
            {
                var launchUrlParamIndex = uriString.IndexOf(BranchLaunchUrlParameterName, StringComparison.InvariantCulture);
                if (launchUrlParamIndex != -1)
                {
                    var launchUrl = uriString[(launchUrlParamIndex + BranchLaunchUrlParameterName.Length + 1)..];
                    return new Dictionary<string, string> { { "deeplink", launchUrl } };
                }
            }

            // Otherwise the parsed query value of $canonical_url is used. If that key is absent,
            // the raw URI string is returned below.
            if (PclHttpUtility.ParseQueryString(launchUri).TryGetValue(BranchLaunchUrlParameterName, out string parsedLaunchUrl))
            {
                return new Dictionary<string, string> { { "deeplink", parsedLaunchUrl } };
            }

            return new Dictionary<string, string> { { "deeplink", uriString.NotNull() } };
        }

        var parameters = new Dictionary<string, string>();
        var extras = intent?.Extras;
        if (extras == null)
        {
            return parameters;
        }

        foreach (string key in extras.KeySet()!)
        {
            switch (key)
            {
                // The stream extra is always left out. Other keys whose GetString returns null,
                // such as non-string values, are dropped as well.
                case Intent.ExtraStream:
                    continue;
            }

            var extra = extras.GetString(key);
            if (extra != null)
            {
                parameters[key] = extra;
            }
        }

        return parameters;
    }
}
