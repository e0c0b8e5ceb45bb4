/*
 * Deposit amount input with predefined choices and a settable minimum, raising ValueChanged on
 * changes.
 */
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount
{    
    public interface IDepositViewModel : IViewModelWithValidation
    {
        event Action? ValueChanged;

        decimal[] PredefinedValues { get; }

        decimal Value { get; set; }
        decimal MinValue { get; set; }
    }
}
