/*
 * Command that awaits a garbage collection, then takes the report text and a report view model
 * from MemoryMonitorManager. It writes the text to the log between banner lines and pushes the
 * view model through navigation. It is exported as a singleton for IMemoryReportCommand, so the
 * injected services are held for as long as that one instance lives.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.TestTools.GC;

namespace Mobile.ViewModels.TestTools.Memory
{
    [Export(InstanceKind.Singleton, typeof(IMemoryReportCommand))]
    public class MemoryReportCommand : MobileCommandBase, IMemoryReportCommand
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("MemoryReportCommand");
        
        private readonly ICollectGarbageTestToolService _collectGarbageTestToolService;
        private readonly ICopyTextToClipboardService _copyTextToClipboardService;
        private readonly INavigationService _navigationService;
        private readonly IShareTextService _shareTextService;
        private readonly IToastService _toastService;

        public MemoryReportCommand(
            ICollectGarbageTestToolService collectGarbageTestToolService,
            IDialogService dialogService,
            INavigationService navigationService,
            ICopyTextToClipboardService copyTextToClipboardService,
            IToastService toastService,
            IShareTextService shareTextService)
            : base(true, false)
        {
            _collectGarbageTestToolService = collectGarbageTestToolService;
            _navigationService = navigationService;
            _copyTextToClipboardService = copyTextToClipboardService;
            _toastService = toastService;
            _shareTextService = shareTextService;
        }

        /// <summary>
        /// Because this is async void, the caller cannot await it. An exception thrown after the
        /// await goes to the synchronization context instead of being returned.
        /// </summary>
        protected override async void ExecuteForMainThread()
        {
            // Awaited before anything is read, so the report and view model are built only after
            // the collection has run.
            await _collectGarbageTestToolService.CollectGarbageAsync();
            
            var memoryReport = MemoryMonitorManager.GetReport();
            // The view model gets the clipboard, toast and share services so its own Copy and
            // Share actions can use them.
            var viewModel = MemoryMonitorManager.CreateReportViewModel(_copyTextToClipboardService, _toastService, _shareTextService);
            
            // The banners mark where the multi-line report begins and ends among other log output.
            _logger.Info("===============MEMORY=REPORT====================");
            _logger.Info(memoryReport);
            _logger.Info("================================================");

            _navigationService.Push(viewModel);
        }
    }
}
