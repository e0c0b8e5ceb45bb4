/*
 * Chart shown inside a workspace chart card. It declares no members of its own and combines the
 * embedded chart contract with change notification and disposal. IWorkspaceChartCardViewModel
 * exposes it as its nullable ChartViewModel.
 */
using Core.Container;
using Core.Tools.Tasks;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.EmbeddedChart;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Settings;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Charts
{
    public interface IWorkspaceChartViewModel : IEmbeddedChartViewModel, INotifyPropertyChanged, IDisposable
    {
    }
}
