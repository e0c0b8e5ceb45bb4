/*
 * Subclasses register rules, each a property name plus a function that returns an error message or
 * null. GetErrors casts the view model to TViewModel and runs the rules against it in registration
 * order. Each non-empty result becomes one ValidationError, so a property with several failing
 * rules yields several. Every change to the rules or to the suspended state goes through the
 * virtual RaiseRulesChanged, which subclasses can override to defer the RulesChanged event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Core.Tools.Extensions;
using Core.Tools.Helpers;

namespace Mobile.ViewModels.Validation;

public abstract class MobileValidatorBase<TViewModel> : IAbstractValidator
{
  /// <summary>
  /// Rules return this to mean no error; GetErrors drops null and empty results alike.
  /// </summary>
  protected const string NoError = null!;
  private readonly HashSet<string> _propertiesIncludedInValidation = new();
  private readonly List<ValidationFunctionWrapper> _validatorFunctions = new();
  private bool _isValidationActive = true;

  protected MobileValidatorBase()
  {
  }

  public bool IsPropertyIncludedInValidation(string propertyName)
  {
    return _propertiesIncludedInValidation.Contains(propertyName);
  }

  public IEnumerable<string> GetAllPropertiesIncludedInValidation()
  {
    return _propertiesIncludedInValidation;
  }

  public IReadOnlyCollection<ValidationError> GetErrors(object viewModelAsObject)
  {
    ArgumentNullException.ThrowIfNull(viewModelAsObject);

    TViewModel viewModel;
    // The type check runs before the suspension check, so a wrong argument type throws even while
    // validation is suspended.
    switch (viewModelAsObject)
    {
      case TViewModel typedViewModel:
        viewModel = typedViewModel;
        break;

      default:
        throw new ArgumentException(
          $"Argument {nameof(viewModelAsObject)} must be of type {typeof(TViewModel).Name} but is of type {viewModelAsObject.GetType().Name}");
    }

    if (!_isValidationActive)
    {
      return Array.Empty<ValidationError>();
    }

    return _validatorFunctions
      .Select(validationFunction => new
      {
        validationFunction,
        validationError = validationFunction.ErrorFunction(viewModel)
      })
      .Where(a => !string.IsNullOrEmpty(a.validationError))
      .Select(a => new ValidationError(a.validationFunction.PropertyName, a.validationError))
      .ToArray();
  }

  public event Action? RulesChanged;

  public void SuspendValidation()
  {
    _isValidationActive = false;
    RaiseRulesChanged();
  }

  public void ResumeValidation()
  {
    _isValidationActive = true;
    RaiseRulesChanged();
  }

  protected void AddRule(string propertyName, ErrorFunc errorFunction)
  {
    // The set ignores a repeated name, while the list keeps every rule added for it.
    _propertiesIncludedInValidation.Add(propertyName);
    _validatorFunctions.Add(new ValidationFunctionWrapper(propertyName, errorFunction));
    RaiseRulesChanged();
  }

  /// <summary>
  /// Marks a property as part of validation without a rule, so IsPropertyIncludedInValidation is
  /// true for it but GetErrors never reports an error under that name.
  /// </summary>
  protected void AddDependentProperty(string propertyName)
  {
    _propertiesIncludedInValidation.Add(propertyName);
    RaiseRulesChanged();
  }

  protected void AddRule<TResult>(Expression<Func<TViewModel, TResult>> propertyExpression, ErrorFunc errorFunction)
  {
    AddRule(PropertyChangedHelper.GetPropertyName(propertyExpression), errorFunction);
  }

  protected virtual void RaiseRulesChanged()
  {
    RulesChanged?.Raise();
  }

  protected delegate string ErrorFunc(TViewModel viewModel);

  private class ValidationFunctionWrapper
  {
    public ValidationFunctionWrapper(string propertyName, ErrorFunc errorFunction)
    {
      PropertyName = propertyName;
      ErrorFunction = errorFunction;
    }

    public string PropertyName { get; }

    public ErrorFunc ErrorFunction { get; }
  }
}
