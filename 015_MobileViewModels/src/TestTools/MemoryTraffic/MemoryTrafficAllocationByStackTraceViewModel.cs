/*
 * Builds a read-only view of one stack trace's memory traffic. It copies the allocation,
 * collection and remaining counts from the given totals, and shows an explanatory message in place
 * of an empty stack trace.
 */
using Core.Tools.Extensions;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.TestTools.MemoryTraffic
{
	public class MemoryTrafficAllocationByStackTraceViewModel : ViewModel, IMemoryTrafficAllocationByStackTraceViewModel
	{
		public MemoryTrafficAllocationByStackTraceViewModel(string stackTrace, MemoryTrafficService.AllocationsCollections allocationsCollections)
		{
			// When the trace has characters it is passed through StripOwnStackTrace before
			// display; otherwise a fixed hint about capturing being disabled is shown.
			StackTrace = stackTrace.HasChars() ? MemoryTrackingObjectInfo.StripOwnStackTrace(stackTrace) : "Stack trace is empty. Probably stack trace capturing is disabled in MemoryMonitorService.";
			TotalAllocations = allocationsCollections.AllocationsCount;
			TotalCollections = allocationsCollections.CollectionsCount;
			Remaining = allocationsCollections.RemainingCount;
		}

		public string StackTrace { get; }

		public int TotalAllocations { get; }

		public int TotalCollections { get; }

		public int Remaining { get; }
	}
}
