/*
 * Turns the parameters or errors that Branch reports at launch into a single launch URL that is
 * published as a UI-thread value source. The parameter callback tries three extraction strategies
 * in a fixed order and stops at the first that finds its key. Each strategy stores its result
 * through SetValue, which invalidates the source so CalculateValue returns the new string. An
 * error leaves the value null, while parameters with none of the expected keys leave it empty, so
 * consumers can tell the two outcomes apart.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Conversion;

namespace Mobile.Infrastructure.Analytic.Branch
{
    /// <summary>
    /// https://help.branch.io/branch-rebrand/reference/innerclass_constructor
    /// </summary>
    [Export(typeof(IBranchLaunchUrlListener))]
    [Export(typeof(IBranchParametersListener))]
    [Export(typeof(IBranchErrorListener))]
    public class BranchLaunchUrlListener : UIThreadValueSourceBase<string>, IBranchParametersListener, IBranchLaunchUrlListener, IBranchErrorListener
    {
        private const string LaunchUrlParameterName = "$canonical_url";
        private const string ReferringLinkParameterName = "~referring_link";
        private const string LinkParameterName = "link";
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BranchLaunchUrlListener));

        /// <summary>
        /// Backing value for CalculateValue: null after an error, empty when no link was found,
        /// otherwise the extracted text.
        /// </summary>
        private string? _canonicalUrl;

        public void OnBranchError(string error)
        {
            _logger.Info($"OnBranchError: {error}");
            SetValue(null);
        }

        public void OnBranchParametersReceived(IDictionary<string, object> data)
        {
            _logger.Info($"Branch parameters received:");

            // Order matters: the referring-link parse is tried first, then the plain canonical URL
            // key, and the link key only as the last resort.
            if (!ExtractUrlFromBrokenLink(data))
            {
                _logger.Info($"failed to extract url from broken link. Trying to simply get canonical url.");
                if (!ExtractCanonicalUrlInASimpleWay(data))
                {
                    _logger.Info($"No canonical url in parameters. Trying to extract value from link parameter.");
                    if (!ExtractUrlFromLinkParameter(data))
                    {
                        _logger.Info($"failed to extract value from link parameter. Setting startup link to empty value");
                        // Empty rather than null marks that parameters arrived but held no usable
                        // link.
                        SetValue(string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// For some reason Branch instead of url from link inserts it in a strange way.
        /// </summary>
        private bool ExtractUrlFromBrokenLink(IDictionary<string, object> data)
        {
            if (!data.TryGetValue(ReferringLinkParameterName, out var referringLink))
            {
                return false;
            }

            var referringLinkValue = referringLink?.ToString();
            if (string.IsNullOrWhiteSpace(referringLinkValue))
            {
                return false;
            }

            // Requires the canonical URL key to be followed directly by an https value; an http
            // value or a differently encoded form makes this strategy fail.
            var canonicalUrlIndex = referringLinkValue.IndexOf("$canonical_url=https://", StringComparison.Ordinal);
            if (canonicalUrlIndex < 0)
            {
                return false;
            }

            // Skips the 14-character key name plus the "=" sign: a match at index 10 makes the URL
            // start at index 25. Everything after that point, to the end of the referring link,
            // becomes the URL.
            var url = referringLinkValue[(canonicalUrlIndex + LaunchUrlParameterName.Length + 1)..];
            SetValue(url);
            _logger.Info($"Extracted $canonical_url from broken link : {url}");
            return true;
        }

        private bool ExtractCanonicalUrlInASimpleWay(IDictionary<string, object> data)
        {
            if (!data.TryGetValue(LaunchUrlParameterName, out var launchUrl))
            {
                return false;
            }

            _logger.Info($"{LaunchUrlParameterName} : {launchUrl}");
            // Reports success as soon as the key exists, even when its value is null, so a null
            // value still blocks the link-parameter fallback and stores null.
            SetValue(launchUrl?.ToString());
            return true;
        }

        private bool ExtractUrlFromLinkParameter(IDictionary<string, object> data)
        {
            if (!data.TryGetValue(LinkParameterName, out var link))
            {
                return false;
            }

            _logger.Info($" Failed to extract canonical url but found link parameter : {link}");
            // As with the canonical key, a present but null value counts as success and stores
            // null.
            SetValue(link?.ToString());
            return true;
        }

        protected override string CalculateValue()
        {
            return _canonicalUrl;
        }

        private void SetValue(string? value)
        {
            _canonicalUrl = value;
            Invalidate();
        }
    }
}
