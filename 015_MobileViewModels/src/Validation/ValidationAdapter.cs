using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Localization;

namespace Mobile.ViewModels.Validation;

/// <summary>
///   Provides functionality that connects validation logic (see <see cref="IAbstractValidator" />)
///   with view model classes (implementing <see cref="ViewModelWithValidation" />).
/// </summary>
public class ValidationAdapter : IValidationAdapter, ICurrentCultureChangedListener
{
  private readonly IAbstractValidator _abstractValidator;
  private readonly ICurrentCultureService _currentCultureService;
  private readonly ValidationMode _validationMode;
  private readonly INotifyPropertyChanged _viewModel;
  private readonly HashSet<string> _changedProperties = new();
  private bool _allPropertiesChanged;
  private IReadOnlyCollection<ValidationError>? _validationErrors;

  public ValidationAdapter(
    IAbstractValidator abstractValidator,
    INotifyPropertyChanged viewModel,
    ValidationMode validationMode,
    ICurrentCultureService currentCultureService)
  {
    _abstractValidator = abstractValidator;
    _viewModel = viewModel;
    _validationMode = validationMode;
    _currentCultureService = currentCultureService;

    // Both subscriptions are removed in Dispose.
    _abstractValidator.RulesChanged += AbstractValidatorOnRulesChanged;
    _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
  }

  private IReadOnlyCollection<ValidationError> ValidationErrors
  {
    // Cached until a property change, rule change or culture change invalidates it.
    get { return _validationErrors ??= _abstractValidator.GetErrors(_viewModel); }
  }

  public void OnCurrentCultureChanged()
  {
    // Error texts are localized when rules run, so a culture change forces recomputation.
    InvalidateErrors();
    RaiseErrorsChanged();
  }

  public event Action? ErrorsChanged;

  public string? GetError(string propertyName)
  {
    // Errors of a property stay hidden until it, or all properties, has changed, unless the mode
    // is Always. Nothing clears this record, so once shown they stay visible.
    var hasPropertyChanged = _allPropertiesChanged || _changedProperties.Contains(propertyName);
    if (_validationMode == ValidationMode.Always || hasPropertyChanged)
    {
      // Only the first error of a property is returned.
      return ValidationErrors.FirstOrDefault(failure => failure.PropertyName == propertyName)?.ErrorMessage;
    }

    return null;
  }

  public IErrors GetErrors()
  {
    // Only visible errors are collected, the first one of each property, as GetError gives them.
    var propertyErrors = new Dictionary<string, string>();
    foreach (var propertyName in ValidationErrors.Select(error => error.PropertyName).Distinct())
    {
      var error = GetError(propertyName);
      if (!string.IsNullOrEmpty(error))
      {
        propertyErrors[propertyName] = error;
      }
    }

    return new Errors(Array.Empty<string>(), propertyErrors);
  }

  public IEnumerable<string> GetPropertiesIncludedInValidation()
  {
    return _abstractValidator.GetAllPropertiesIncludedInValidation();
  }

  public void InvalidateErrors()
  {
    _validationErrors = null;
  }

  public void OnBeforePropertyChanged(string? propertyName)
  {
    // The cache is dropped first so the next GetError recomputes.
    InvalidateErrors();

    if (!string.IsNullOrEmpty(propertyName))
    {
      _changedProperties.Add(propertyName);
    }
    else
    {
      // In OnExactPropertyChanged mode an all-properties notification reveals nothing; only named
      // properties do.
      if (_validationMode != ValidationMode.OnExactPropertyChanged)
      {
        // "null or empty" means "all properties have changed", and this case is handled
        // separately because we don't want to make O(P * V) properties for validation complexity,
        // where P - cost of adding a "property that has changed" to the collection,
        // V - cost of validation of this property
        _allPropertiesChanged = true;
      }
    }
  }

  public void OnAfterPropertyChanged(string? propertyName)
  {
    // "against all odds" we may get the name that does not belong to validator,
    // in this case we should not raise ErrorsChanged since no changes took place as a result
    if (string.IsNullOrEmpty(propertyName) || _abstractValidator.IsPropertyIncludedInValidation(propertyName))
    {
      RaiseErrorsChanged();
    }
  }

  private void AbstractValidatorOnRulesChanged()
  {
    // New or suspended rules make cached errors stale.
    InvalidateErrors();
    RaiseErrorsChanged();
  }

  private void RaiseErrorsChanged()
  {
    ErrorsChanged?.Raise();
  }

  public void Dispose()
  {
    _abstractValidator.RulesChanged -= AbstractValidatorOnRulesChanged;
    _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
  }
}
