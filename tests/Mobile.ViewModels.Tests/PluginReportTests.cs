/*
 * The container builds the report sheet and the alerts panel from the view-model assembly, with
 * stubs in place of report, delete and back-stack services. Each of those stubs appends a line to
 * one shared calls list, so the order of the steps can be checked. Initialize hands the sheet its
 * plugin the way navigation would, and the banner is read afterwards to see what the sheet posted
 * to it.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Analytic;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Plugins.ReportPlugin;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;
using Mobile.ViewModels.Services.Plugin;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The Report sheet of a plugin, made by the container and initialized as navigation does with the plugin: it lists
/// each reason, and a reason sends the report, removes the plugin, closes the sheets and shows "Report sent" in the
/// alert banner.
/// </summary>
public class PluginReportTests
{
    [Fact]
    public async Task A_reason_sends_the_report_removes_the_plugin_and_shows_the_banner()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // The dispatcher is cleared so that one left by an earlier test does not take part in this
        // one.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var calls = new List<string>();
        var container = new ExportContainer([typeof(PluginReportBottomSheetViewModel).Assembly]);
        container.RegisterInstance(Stub.Of<INavigationService>());
        container.RegisterInstance(Stub.Of<IAnalyticService>());
        container.RegisterInstance(Stub.Of<ITopViewModelService>());
        container.RegisterInstance(Stub.Of<IPluginReportService>(("SendReportAsync",
            (Func<object[], object>)(args => { calls.Add($"report {((IPluginInfo)args[0]).Id} {args[1]}"); return Task.CompletedTask; }))));
        container.RegisterInstance(Stub.Of<IPluginDeleteService>(("DeletePluginAsync",
            (Func<object[], object>)(args => { calls.Add($"delete {((IPluginInfo)args[0]).Id}"); return Task.FromResult(ServerResult.Success); }))));
        container.RegisterInstance(Stub.Of<IDeleteItemFromBackStackService>(("RemoveAllBottomSheets",
            (Func<object[], object>)(_ => { calls.Add("close sheets"); return null; }))));
        // The banner is resolved before the sheet and is disposed at the end through using.
        using var banner = container.Resolve<IAlertsPanelViewModel>();
        var sheet = container.Resolve<IPluginReportBottomSheetViewModel>();

        // Plugin 503 has no memento, since null is passed for it.
        new ViewModelInitializationService().Initialize(sheet, new PluginInfo(503, "Market Notes", "", "", "", 0, "", null));

        Assert.Equal(9, sheet.ReportReasonItems.Count());
        Assert.Equal("I don't like it", sheet.ReportReasonItems.First().Title);
        await sheet.ReportReasonItems.First().SendReportCommand.ExecuteAsync();
        // The report is sent with reason Dislike, then the plugin is deleted, then the sheets are
        // closed, in that order.
        Assert.Equal(["report 503 Dislike", "delete 503", "close sheets"], calls);
        Assert.True(banner.IsVisible);
        Assert.Equal("Report sent", banner.Title);
    }
}
