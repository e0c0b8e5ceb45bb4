/*
 * Picks a reachable OAuth URL and prefers the main one. The main URL is probed alone for up to
 * four seconds, and if it answers with a success status in that time it is returned. Otherwise all
 * other URLs are probed in parallel alongside the still running main probe, and the first success
 * wins. If every probe fails, the main URL is returned anyway.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Domain.Network;

namespace Mobile.Infrastructure.Network
{
    [Export(InstanceKind.Shared, typeof(IOAuthUrlsCheckingService))]
    public class OAuthUrlsCheckingService : IOAuthUrlsCheckingService
    {
        private static readonly ILogger _logger =
            LoggerFactory.GetClassLogger(nameof(OAuthUrlsCheckingService));

        private readonly IHttpClientWrapper _httpClientWrapper;
        private readonly TimeSpan _secondsToWaitBeforeCheckingOtherUrls = 4.Seconds();

        public OAuthUrlsCheckingService([NotNull] IHttpClientWrapper httpClientWrapper)
        {
            _httpClientWrapper = httpClientWrapper;
            // Sets the timeout on the shared wrapper, so each probe gives up after 40 seconds.
            _httpClientWrapper.SetTimeout(40.Seconds());
        }

        public async Task<string> CheckMainUrlIsWorkingOrReturnAnyWorkingUrlFromUrlsArray(
            string mainUrl,
            string[] otherUrls
        )
        {
            if (otherUrls.Length == 0)
            {
                return mainUrl;
            }

            var isMainUrlWorkingTask = IsUrlWorkingAsync(mainUrl);

            await Task.WhenAny(
                Task.Delay(_secondsToWaitBeforeCheckingOtherUrls),
                isMainUrlWorkingTask
            );

            // Result cannot throw here, because IsUrlWorkingAsync turns every failure into null.
            if (isMainUrlWorkingTask.IsCompleted && isMainUrlWorkingTask.Result != null)
            {
                return mainUrl;
            }

            var tasks = otherUrls.Select(IsUrlWorkingAsync).Concat(new[] { isMainUrlWorkingTask }).ToList();

            while (tasks.Count > 0)
            {
                // Example: the main URL succeeds after 6 seconds, and another URL fails 1 second
                // after it starts; that probe returns null at about 5 seconds and is removed, then
                // the main probe finishes and mainUrl is returned.
                var finishedTask = await Task.WhenAny(tasks);

                if (finishedTask.Result != null)
                {
                    return finishedTask.Result;
                }

                tasks.Remove(finishedTask);
            }

            return mainUrl;
        }

        private async Task<string?> IsUrlWorkingAsync(string url)
        {
            try
            {
                var httpResponseMessage = await _httpClientWrapper.SendAsync(url, "Check OAuth url");

                return httpResponseMessage.IsSuccessStatusCode ? url : null;
            }
            catch (Exception ex)
            {
                _logger.Info($"Failed to check url {url} with exception {ex}");
                return null;
            }
        }
    }
}
