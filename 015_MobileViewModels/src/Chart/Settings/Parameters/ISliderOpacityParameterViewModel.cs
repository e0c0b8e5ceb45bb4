using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Settings.Parameters;

/// <summary>
/// An opacity slider row: Value is a percentage between MinValue and MaxValue.
/// </summary>
public interface ISliderOpacityParameterViewModel : INamedParameterViewModel, INotifyPropertyChanged
{
	int MinValue { get; }

	int MaxValue { get; }

	int Value { get; set; }
}
