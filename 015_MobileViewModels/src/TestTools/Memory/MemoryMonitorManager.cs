/*
 * Static helpers that take the current and marked snapshots from MemoryMonitorService at call
 * time. They turn the pair into either a plain text report or a report view model, which also
 * receives the clipboard, toast and share services.
 */
using System;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.TestTools.Memory;

public static class MemoryMonitorManager
{
    public static string GetReport()
    {
        return MemoryReportBuilder.CreateReport(MemoryMonitorService.GetCurrentSnapshot(), MemoryMonitorService.GetMarkedSnapshot());
    }

    public static MemoryReportViewModel CreateReportViewModel(ICopyTextToClipboardService copyTextToClipboardService, IToastService toastService, IShareTextService shareTextService)
    {
        return new MemoryReportViewModel(MemoryMonitorService.GetCurrentSnapshot(), MemoryMonitorService.GetMarkedSnapshot(), copyTextToClipboardService, toastService, shareTextService);
    }
}
