using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Settings.Parameters;

/// <summary>
/// A decimal settings row edited in steps: Value moves by StepSize and is shown with
/// MaxDigitsAfterDot digits after the decimal point.
/// </summary>
public interface IValueStepSizeParameterViewModel : INamedParameterViewModel, INotifyPropertyChanged
{
	decimal Value { get; set; }

	decimal StepSize { get; }

	int MaxDigitsAfterDot { get; }
}
