using System;
using System.Collections.Generic;

namespace Mobile.ViewModels.Validation;

/// <summary>
/// Validation rules of a view model, by property name.
/// </summary>
public interface IAbstractValidator
{
  bool IsPropertyIncludedInValidation(string propertyName);

  IEnumerable<string> GetAllPropertiesIncludedInValidation();

  IReadOnlyCollection<ValidationError> GetErrors(object viewModelAsObject);

  void SuspendValidation();

  void ResumeValidation();

  /// <summary>
  /// Raised when rules are added, suspended or resumed, so cached errors are stale.
  /// </summary>
  event Action? RulesChanged;
}
