/*
 * Header of the charts tab, listing workspaces with one of them selected. WorkspacesAreReady
 * reports readiness separately from the Workspaces sequence. The view can set SelectedWorkspace,
 * and a command creates a new workspace.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Chart.Workspaces;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.Dialogs;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Charts;

public interface IChartsTabHeaderViewModel : INotifyPropertyChanged, IDisposable
{
    bool WorkspacesAreReady { get; }
    IEnumerable<IChartsWorkspaceViewModel> Workspaces { get; }
    IChartsWorkspaceViewModel SelectedWorkspace { get; set; }
    IMobileCommand CreateWorkspaceCommand { get; }
}
