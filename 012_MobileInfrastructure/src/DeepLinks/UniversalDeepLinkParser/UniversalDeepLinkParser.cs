/*
 * Entry point for deep links: splits a link into its unescaped path and its query, records an
 * analytics event for QR links, and passes both to the parser the factory picks for the path.
 * Parsers reject a link by returning null or by throwing InvalidDeepLinkException. That exception
 * and cancellation both become a null result here, while other exceptions reach the caller.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Invite;
using Mobile.Domain.Deeplinks;
using Mobile.Infrastructure.DeepLinks.DeepLinkParserFactories;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks.UniversalDeepLinkParser;

[Export(typeof(IUniversalDeepLinkParser))]
public class UniversalDeepLinkParser : IUniversalDeepLinkParser
{
    private readonly IAnalyticService _analyticService;
    private readonly IDeepLinkParserFactory _deepLinkParserFactory;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("UniversalDeepLinkParser");

    public UniversalDeepLinkParser(IDeepLinkParserFactory deepLinkParserFactory, IAnalyticService analyticService)
    {
        _deepLinkParserFactory = deepLinkParserFactory;
        _analyticService = analyticService;
    }

    public async Task<IBackStackConfiguration?> ParseAsync(
        string link,
        IPublicCancellationToken publicCancellationToken)
    {
        try
        {
            var path = ExtractUriPath(link);
            var queryParameters = System.Web.HttpUtility.ParseQueryString(ExtractQuery(link));
            // Only the exact value 1 counts, and the u parameter is passed to the event as is,
            // even when it is absent.
            if (queryParameters["qr"] == "1")
            {
                _analyticService.Track(new Qr1IsOpenedEvent(queryParameters["u"]));
            }

            var result = await _deepLinkParserFactory
                .GetParser(path)
                .Parse(path, queryParameters, publicCancellationToken);

            return result;
        }
        catch (InvalidDeepLinkException)
        {
            _logger.Info("Failed to parse deep link " + link);
            return null;
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }

    /// <summary>
    /// The path is percent-decoded before parsers see it, so their patterns match plain text. An
    /// empty path throws InvalidDeepLinkException, which ParseAsync turns into null.
    /// </summary>
    private static string ExtractUriPath(string link)
    {
        var uri = new Uri(link);
        if (uri.AbsolutePath.IsNullOrEmpty())
        {
            throw new InvalidDeepLinkException("empty");
        }

        return Uri.UnescapeDataString(uri.AbsolutePath);
    }

    private static string ExtractQuery(string link)
    {
        var uri = new Uri(link);
        var result = uri.Query;

        return result;
    }
}
