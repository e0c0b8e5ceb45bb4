/*
 * Holds a settable limit on the number of digits after the decimal separator for numeric input.
 */
namespace Mobile.ViewModels.Controls.Input;

public interface INumericValidatorParametersProvider
{
    int MaxDigitsAfterDot { get; set; }
}
