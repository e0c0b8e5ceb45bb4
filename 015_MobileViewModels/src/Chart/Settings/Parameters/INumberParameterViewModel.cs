/*
 * Contract for a row with a numeric struct parameter: a settable Value, an optional minimum and
 * maximum, a step size and a name, plus validation support.
 */
using Core.Tools.Threading.SafeFields;
using System;
using Mobile.ViewModels.Validation;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Settings.Parameters;

public interface INumberParameterViewModel<T> : IViewModel, INotifyPropertyChanged, IViewModelWithValidation, IDisposable where T : struct
{
	T Value { get; set; }
	T? MinValue { get; }
	T? MaxValue { get; }
	T StepSize { get; }
	string Name { get; }
}
