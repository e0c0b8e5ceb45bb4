/*
 * Holds three strings for a dispatcher's high, middle and low priority queue sizes. They are
 * copied from the shared measurements only when Refresh is called, so each is a snapshot that
 * changes on refresh.
 */
using Core.Tools.Threading.Monitoring;
using Mobile.ViewModels.Base;

namespace Mobile.Droid.ViewModels.TestTools.Performance.QueueSize
{
	/// <summary>
	/// Reads a dispatcher's queue sizes on each <see cref="Refresh"/>; without measurements the sizes stay empty.
	/// </summary>
	public sealed class QueueSizeViewModel : ViewModel, IQueueSizeViewModel
	{
		private readonly DispatcherMeasurements _measurements;
		private string _high;
		private string _middle;
		private string _low;

		public QueueSizeViewModel(DispatcherMeasurements measurements)
		{
			_measurements = measurements;
		}

		public string High
		{
			get => _high;
			private set => SetProperty(ref _high, value);
		}

		public string Middle
		{
			get => _middle;
			private set => SetProperty(ref _middle, value);
		}

		public string Low
		{
			get => _low;
			private set => SetProperty(ref _low, value);
		}

		public void Refresh()
		{
			// Without measurements the three properties keep their initial null.
			if (_measurements == null)
			{
				return;
			}

			High = _measurements.HighPriorityQueueSize.ToString();
			Middle = _measurements.MiddlePriorityQueueSize.ToString();
			Low = _measurements.LowPriorityQueueSize.ToString();
		}
	}
}
