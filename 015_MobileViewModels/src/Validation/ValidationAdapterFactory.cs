/*
 * Builds a ValidationAdapter for a view model and passes along the culture service it was given.
 */
using System.ComponentModel;
using Core.Container;
using Mobile.Domain.Localization;

namespace Mobile.ViewModels.Validation;

[Export(typeof(IValidationAdapterFactory))]
public class ValidationAdapterFactory : IValidationAdapterFactory
{
  private readonly ICurrentCultureService _currentCultureService;

  public ValidationAdapterFactory(ICurrentCultureService currentCultureService)
  {
    _currentCultureService = currentCultureService;
  }

  public IValidationAdapter Create(
    IAbstractValidator abstractValidator,
    INotifyPropertyChanged viewModel,
    ValidationMode validationMode)
  {
    // Each call returns a new adapter subscribed to the validator and culture events, which its
    // owner must Dispose to unsubscribe.
    return new ValidationAdapter(abstractValidator, viewModel, validationMode, _currentCultureService);
  }
}
