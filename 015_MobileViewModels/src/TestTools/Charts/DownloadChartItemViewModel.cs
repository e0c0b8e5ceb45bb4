/*
 * One row in the chart download list. It shows a chart context's name and, when clicked, shares
 * that chart's JSON file from the app settings directory. The click command is created and owned
 * here and is disposed with the view model.
 */
using System;
using System.IO;
using Core.Binding;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.TestTools.Charts
{
    [Export(typeof(IDownloadChartItemViewModel))]
    public class DownloadChartItemViewModel
        : ViewModel,
            IDownloadChartItemViewModel
    {
        private readonly IApplicationSettingsFolderPathService _applicationSettingsFolderPathService;
        private readonly IChartJsonContext _chartJsonContext;
        private readonly IShareFileService _shareFileService;

        public DownloadChartItemViewModel(
            IChartJsonContext chartJsonContext,
            IShareFileService shareFileService,
            IApplicationSettingsFolderPathService applicationSettingsFolderPathService)
        {
            _chartJsonContext = chartJsonContext;
            _shareFileService = shareFileService;
            _applicationSettingsFolderPathService = applicationSettingsFolderPathService;
            // Captured once at construction and never read again from the context.
            Name = chartJsonContext.Name;
            ClickCommand = new MobileRelayCommand(Click);
        }

        public string Name { get; }
        public IMobileCommand ClickCommand { get; }

        private void Click()
        {
            // The path is the settings directory, then "charts", then the name plus ".json"; a
            // chart named Daily resolves to the settings folder's charts/Daily.json, joined with
            // the platform separator.
            _shareFileService.Share(
                Path.Combine(_applicationSettingsFolderPathService.GetSettingsDirectory(), "charts", _chartJsonContext.Name + ".json"));
        }

        /// <summary>
        /// Disposes the click command it created, through a cast to IDisposable, then the base view
        /// model.
        /// </summary>
        public override void Dispose()
        {
            ((IDisposable)ClickCommand).Dispose();
            base.Dispose();
        }
    }
}
