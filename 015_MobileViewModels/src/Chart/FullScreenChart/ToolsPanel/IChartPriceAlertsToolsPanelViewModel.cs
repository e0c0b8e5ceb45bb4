/*
 * Contract of a chart tools panel with two actions, removing and sharing. It exposes them on a
 * view model that raises property change notifications and is disposable.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Deeplink;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Commands.Async;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel;

public interface IChartPriceAlertsToolsPanelViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// RemoveCommand is the async command type, unlike ShareCommand, which is a plain mobile
    /// command.
    /// </summary>
    IAsyncMobileCommand RemoveCommand { get; }
    IMobileCommand ShareCommand { get; }
}
