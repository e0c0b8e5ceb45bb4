/*
 * One performance measure row: its own level, its level including children, total elapsed seconds,
 * kind, title, thread and a command that opens its details.
 */
using System;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public interface IPerformanceMeasureViewModel : IViewModel, INotifyPropertyChanged, IDisposable
	{
		PerformanceEventLevel LevelWithChildren { get; }
		PerformanceEventLevel OwnLevel { get; }
		double TotalElapsedSeconds { get; }
		PerformanceEventKind Kind { get; }
		string Title { get; }
		string Thread { get; }
		IMobileCommand ShowDetailsCommand { get; }
	}
}
