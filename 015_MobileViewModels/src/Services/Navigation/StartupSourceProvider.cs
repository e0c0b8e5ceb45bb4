/*
 * Records where the launch came from as a main label and an additional detail. SetSource gives a
 * push event priority over a link. With a push event, MainSource becomes "push" and the detail is
 * the event. Otherwise a link gives "deeplink" plus the prefix extracted from its decoded absolute
 * path. With neither, earlier values are kept.
 */
using Core.Container;
using Mobile.Domain.Deeplinks;
using Core.Tools.Application.Instrumentation.Log;
using System;

namespace Mobile.ViewModels.Services.Navigation
{
    [Export(typeof(IStartupSourceProvider))]
    public sealed class StartupSourceProvider : IStartupSourceProvider
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(StartupSourceProvider));

        private readonly IDeepLinkPrefixExtractor _deepLinkPrefixExtractor;

        public StartupSourceProvider(IDeepLinkPrefixExtractor deepLinkPrefixExtractor)
        {
            _deepLinkPrefixExtractor = deepLinkPrefixExtractor;
            _logger.Info("StartupSourceProvider created");
        }

        public string? MainSource { get; private set; }
        public string? AdditionalSource { get; private set; }

        public void SetSource(string? link, string? pushEvent)
        {
            _logger.Info("SetSource link: {0}, pushEvent: {1}", link, pushEvent);

            // When both a push event and a link are given, the link is ignored.
            if (pushEvent is not null)
            {
                MainSource = "push";
                AdditionalSource = pushEvent;
                return;
            }

            if (link is not null)
            {
                MainSource = "deeplink";

                try
                {
                    AdditionalSource = Uri.TryCreate(link, UriKind.Absolute, out var uri) && uri is not null
                        ? _deepLinkPrefixExtractor.ExtractPrefix(Uri.UnescapeDataString(uri.AbsolutePath))
                        : null;
                }
                catch (InvalidDeepLinkException)
                {
                    // An empty string, unlike null, marks a link that parsed as a URI but whose
                    // prefix was rejected.
                    AdditionalSource = string.Empty;
                }
            }
        }
    }
}
