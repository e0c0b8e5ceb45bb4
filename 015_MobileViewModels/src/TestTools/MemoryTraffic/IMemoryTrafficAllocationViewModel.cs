/*
 * One row of the memory traffic report for a type: its allocation, collection and remaining
 * counts, and a command that opens the details for that type.
 */
using System;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.MemoryTraffic;

public interface IMemoryTrafficAllocationViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string TypeName { get; }
    int TotalAllocations { get; }
    int TotalCollections { get; }
    int Remaining { get; }
    IMobileCommand ShowDetailsCommand { get; }
}
