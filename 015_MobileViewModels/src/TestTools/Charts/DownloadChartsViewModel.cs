/*
 * Test tool page that lists the charts available for download: the repository's local chart
 * context first, then all stored charts. The injected factory turns each chart context into an
 * item view model, and the resulting collection is exposed for UI-thread binding. Dispose releases
 * the base page first and then the collection.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Async;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.TestTools.Charts
{
    [Export(typeof(DownloadChartsViewModel))]
    public class DownloadChartsViewModel
        : PageViewModel<EmptyViewModelParameter>,
            IDownloadChartsViewModel
    {
        public DownloadChartsViewModel(IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IValidationAdapterFactory validationAdapterFactory,
            IChartRepository chartRepository,
            IViewModelCollectionFactory viewModelCollectionFactory,
            Func<IChartJsonContext, IDownloadChartItemViewModel> downloadChartItemViewModelFactory)
            : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            // Items are added only here; nothing in this class adds charts afterwards.
            var items = new RepositoryItemsCollection<IChartJsonContext>();
            // Adding the local context before AddRange puts it at the head of the list.
            items.Add(chartRepository.LocalChartContext);
            items.AddRange(chartRepository.Charts);
            Charts = viewModelCollectionFactory.Create(items, downloadChartItemViewModelFactory).AsUIThreadCollection();
        }

        public IUIThreadCollection<IDownloadChartItemViewModel> Charts { get; }

        public override string AnalyticScreenId => "DownloadCharts";
        
        public override void Dispose()
        {
            base.Dispose();
            // The collection is disposed after the base, which also disposes the item view models
            // the factory created for it.
            Charts.Dispose();
        }
    }
}
