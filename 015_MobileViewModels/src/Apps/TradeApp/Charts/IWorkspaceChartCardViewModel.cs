/*
 * Chart card inside a workspace, with a title and a chart view model that may be null.
 * IChartsTabViewModel holds these cards in its ChartCards collection, so a card can exist before
 * it has a chart.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Async;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Charts
{
    public interface IWorkspaceChartCardViewModel : INotifyPropertyChanged, IDisposable
    {
        string Title { get; }
        IWorkspaceChartViewModel? ChartViewModel { get; }
    }
}
