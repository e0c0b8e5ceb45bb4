/*
 * One memory traffic row grouped by stack trace, with allocation, collection and remaining counts;
 * observable and disposable.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.MemoryTraffic
{
	public interface IMemoryTrafficAllocationByStackTraceViewModel : IViewModel, INotifyPropertyChanged, IDisposable
	{
		string StackTrace { get; }
		int TotalAllocations { get; }
		int TotalCollections { get; }
		int Remaining { get; }
	}
}
