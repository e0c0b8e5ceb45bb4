/*
 * Checks a startup hint such as a deep link for a troubleshooting request: if it ends with
 * "troubleshooting", a single toast reports the sending and an error-level log entry is written.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.Bootstrapper;

[Export(typeof(ITrySendTroubleShootingReportService))]
public sealed class TrySendTroubleShootingReportService : ITrySendTroubleShootingReportService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TrySendTroubleShootingReportService));
    private readonly IToastService _toastService;

    public TrySendTroubleShootingReportService(IToastService toastService)
    {
        _toastService = toastService;
    }

    public void SendTroubleshootingIfNeeded(string? hint)
    {
        // A null hint makes the ?. chain yield null, which is not true, so nothing happens; the
        // suffix match is case-sensitive.
        if (hint?.EndsWith("troubleshooting") == true)
        {
            _toastService.ShowSingleToast("Troubleshooting was sent.");
            _logger.Error("Troubleshooting information", false);
        }
    }
}
