/*
 * Numeric setting view model for any struct type, validated whenever a property changes. It keeps
 * the value in a thread-safe field and passes changes to setValue only while there are no
 * validation errors. Optional MinValue and MaxValue plus StepSize are exposed for the editor.
 */
using System;
using Mobile.ViewModels.Validation;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;


namespace Mobile.ViewModels.Chart.Settings.Parameters;

public class NumberParameterViewModel<T> : ViewModelWithValidation, INumberParameterViewModel<T> where T : struct
{
	private readonly Action<T> _setValue;
	private readonly IThreadSafeField<T> _value;
	
	public NumberParameterViewModel(
		MobileValidatorBase<INumberParameterViewModel<T>> modelValidator,
		IValidationAdapterFactory validationAdapterFactory,
		T value,
		string title,
		Action<T> setValue,
		T stepSize,
		T? minValue = null,
		T? maxValue = null)
		: base(modelValidator, validationAdapterFactory, ValidationMode.OnPropertyChanged)
	{
		_setValue = setValue;
		
		Name = title;
		
		_value = ThreadSafeFields.CreateMutable(this, value, OnValueChanged);
		
		MinValue = minValue;
		MaxValue = maxValue;
		
		StepSize = stepSize;
	}
	
	public T Value
	{
		get => _value.Get();
		set => _value.Set(value);
	}
	
	public T? MinValue { get; }
	public T? MaxValue { get; }
	public T StepSize { get; }
	public string Name { get; }
	
	private void OnValueChanged(T latestValue)
	{
		// While the view model reports errors, the new value stays here but is not passed to
		// setValue.
		if (HasErrors)
		{
			return;
		}
		
		_setValue(latestValue);
	}
	
	public override void Dispose()
	{
		_value.Dispose();
		
		base.Dispose();
	}
}
