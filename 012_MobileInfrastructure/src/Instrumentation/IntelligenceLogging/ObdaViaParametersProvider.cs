using System;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    /// <summary>
    /// Where reports go and how many reports of one kind are sent. Troubleshooting reports (their
    /// description starts with "Troubleshooting") go to their own address when the build has one.
    /// With the test tools on, every repeat is sent, so nothing is hidden while testing.
    /// </summary>
    public class ObdaViaParametersProvider : IObdaViaParametersProvider
    {
        private const uint MaximumSimilarErrorsInProduction = 3;
        private const string TroubleshootingPrefix = "Troubleshooting";

        private readonly string _url;
        private readonly string _troubleshootingUrl;

        public ObdaViaParametersProvider(string url, string troubleshootingUrl, bool showTestTools)
        {
            _url = url;
            _troubleshootingUrl = troubleshootingUrl;
            MaximumSimilarErrorsSent = showTestTools ? uint.MaxValue : MaximumSimilarErrorsInProduction;
        }

        public UInt32 MaximumSimilarErrorsSent { get; }

        public string GetUrl(string description)
        {
            var isTroubleshooting = description != null && description.StartsWith(TroubleshootingPrefix, StringComparison.OrdinalIgnoreCase);

            return isTroubleshooting && !string.IsNullOrEmpty(_troubleshootingUrl) ? _troubleshootingUrl : _url;
        }
    }
}
