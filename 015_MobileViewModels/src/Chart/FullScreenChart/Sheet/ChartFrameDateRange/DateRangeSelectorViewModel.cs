/*
 * Selector with one item for each value of the DateRanges enum, its selection starting at the
 * first item that reports IsSelected. The class is exported as transient, so the container creates
 * a new instance for each resolution. Dispose releases the UI collection and the selection field.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange
{
    public interface IDateRangeSelectorViewModel : IViewModel, IDisposable
    {
        Instrumentation.Collections.UIThreadCollection<IChartFrameDateRangeViewModel> Items { get; }
        IChartFrameDateRangeViewModel SelectedItem { get; set; }
    }

    [Export(InstanceKind.Transient, typeof(IDateRangeSelectorViewModel))]
    public class DateRangeSelectorViewModel : ViewModel, IDateRangeSelectorViewModel
    {
        private readonly IThreadSafeField<IChartFrameDateRangeViewModel> _selectedItemViewModelField;

        public DateRangeSelectorViewModel(
            IThreadSafeChartContext threadSafeChartContext,
            IChartFrameDateRangeViewModelFactory chartFrameDateRangeViewModelFactory,
            IChartJsonContext chartJsonContext)
        {
            // One view model per enum value, in the order GetValues returns them; the array is
            // built once and never changes.
            IChartFrameDateRangeViewModel[] items = EnumExtensions.GetValues<DateRanges>()
                .Select(item => chartFrameDateRangeViewModelFactory.Create(item, threadSafeChartContext, chartJsonContext))
                .ToArray();

            // Null when no date range reports itself selected.
            _selectedItemViewModelField = ThreadSafeFields.CreateMutable(
                this,
                items.FirstOrDefault(i => i.IsSelected));

            Items = items.AsUIThreadCollection();

            // Raised after the field is created, so bindings pick up the initial selection.
            RaisePropertyChanged(nameof(SelectedItem));
        }

        public Instrumentation.Collections.UIThreadCollection<IChartFrameDateRangeViewModel> Items { get; }

        public IChartFrameDateRangeViewModel SelectedItem
        {
            get => _selectedItemViewModelField.Get();
            // Set passes the property name so the field can raise the change notification.
            set => _selectedItemViewModelField.Set(value, nameof(SelectedItem));
        }

        /// <summary>
        /// Releases the UI collection and then the selection field before the base.
        /// </summary>
        public override void Dispose()
        {
            Items.Dispose();
            _selectedItemViewModelField.Dispose();
            
            base.Dispose();
        }
    }
}
