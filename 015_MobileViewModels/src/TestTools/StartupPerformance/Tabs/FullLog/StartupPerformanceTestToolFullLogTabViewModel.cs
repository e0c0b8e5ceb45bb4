/*
 * Full Log tab, which shows the log service's full report as text and can copy it to the clipboard
 * through a command. The report is read once in the constructor, so the tab keeps that text for
 * its whole lifetime. Initialize does nothing because there are no rows to build. Dispose releases
 * the command before the base tab.
 */
using Core.Binding;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.TestTools.StartupPerformance.Tabs.FullLog
{
	[Export(typeof(IStartupPerformanceTestToolFullLogTabViewModel))]
	public sealed class StartupPerformanceTestToolFullLogTabViewModel : TabViewModel, IStartupPerformanceTestToolFullLogTabViewModel
	{
		private readonly ICopyTextToClipboardService _copyTextToClipboardService;

		public StartupPerformanceTestToolFullLogTabViewModel([NotNull] ICopyTextToClipboardService copyTextToClipboardService,
		                                                     [NotNull] IStartupPerformanceLogService startupPerformanceLogService)
		{
			_copyTextToClipboardService = copyTextToClipboardService;
			CopyFullReportToClipboardCommand = new MobileRelayCommand(CopyFullReportToClipboard);
			FullLog = startupPerformanceLogService.FullReport;
		}

		public override string AnalyticScreenId => "StartupPerformanceTestToolFullLogTab";

		public override string Title => "Full Log";

		public void Initialize()
		{
		}

		public string FullLog { get; }

		public IMobileCommand CopyFullReportToClipboardCommand { get; }

		private void CopyFullReportToClipboard()
		{
			// Copies the same text captured at construction, not a fresh read from the service.
			_copyTextToClipboardService.CopyToClipboard(FullLog);
		}

		public override void Dispose()
		{
			CopyFullReportToClipboardCommand.Dispose();
			base.Dispose();
		}
	}
}
