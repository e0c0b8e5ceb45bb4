/*
 * One chart workspace as listed in the tab header, with its id and model, whether it can be
 * removed, and the command that removes it. IsRemovable is read-only here, so the implementation
 * decides whether removal is allowed.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart.Workspaces;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Charts
{
    public interface IChartsWorkspaceViewModel : INotifyPropertyChanged, IDisposable
    {
        string WorkspaceId { get; }
        IChartsWorkspaceModel Model { get; }
        bool IsRemovable { get; }
        IMobileCommand RemoveWorkspaceCommand { get; }
    }
}
