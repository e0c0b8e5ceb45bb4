/*
 * Creates a validation adapter that binds a validator to a view model under a validation mode.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Validation;

public interface IValidationAdapterFactory
{
    IValidationAdapter Create(IAbstractValidator abstractValidator, INotifyPropertyChanged viewModel, ValidationMode validationMode);
}
