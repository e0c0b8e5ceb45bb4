/*
 * One report reason: a title and an async command that sends the report; each item must be
 * disposed.
 */
using System;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Plugins.ReportPlugin;

public interface IPluginReportReasonListItemViewModel : IDisposable
{
    string Title { get; }

    IAsyncMobileCommand SendReportCommand { get; }
}
