/*
 * Extends validated view models so that nested child view models feed into the parent's error
 * state. Each added child is subscribed to once. Any change in a child's errors makes the parent
 * rebuild its own Errors and HasErrors and raise its own ErrorsChanged, which in turn reaches any
 * parent above it. Child errors are flattened into general errors, while the parent's own
 * validator still supplies property errors.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Helpers;

namespace Mobile.ViewModels.Validation;

/// <summary>
/// Provides validation result propagation logic for cases when validation should be performed on nested inner view models.
/// </summary>
public abstract class ViewModelWithPropagatedValidation : ViewModelWithValidation
{
  private readonly HashSet<IViewModelWithValidation> _children = new();

  /// <summary>
  /// Uses the rule-free EmptyValidator, so this parent has no property errors of its own and its
  /// state comes only from its children.
  /// </summary>
  protected ViewModelWithPropagatedValidation(IValidationAdapterFactory validationAdapterFactory)
    : base(
      EmptyValidator.Instance,
      validationAdapterFactory,
      ValidationMode.OnPropertyChanged)
  {
  }

  protected ViewModelWithPropagatedValidation(
    IAbstractValidator validator,
    IValidationAdapterFactory validationAdapterFactory,
    ValidationMode validationMode = ValidationMode.OnPropertyChanged) : base(validator,
    validationAdapterFactory,
    validationMode)
  {
  }

  protected override IErrors GetErrors()
  {
    // Children with null Errors are skipped; the rest contribute every message, with property
    // names dropped.
    var generalErrors = _children
      .Where(c => c.Errors != null)
      .SelectMany(c => c.Errors.GetAllErrors())
      .ToArray();

    var propertyErrors  = base.GetErrors().PropertyErrors.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
    // Child errors count in HasAny as general errors, as they do in CalculateHasErrors.
    return new Errors(generalErrors, propertyErrors);
  }

  protected override void OnRefreshErrorsStart()
  {
    base.OnRefreshErrorsStart();

    // Runs after the base marks refreshing, so children refresh before this view model invalidates
    // and rebuilds its own errors.
    foreach (var childViewModel in _children)
    {
      childViewModel.RefreshErrors();
    }
  }

  protected override bool CalculateHasErrors()
  {
    return base.CalculateHasErrors() || _children.Any(x => x.HasErrors);
  }

  private void RaiseHasErrorsChanged()
  {
    // _hasErrors queried in OnErrorChanged just raised `ErrorsChanged` event,
    // so here we recalculate it and raise `HasErrorsChanged` event if value change
    UpdateErrors();
  }

  protected void AddChildrenForValidation(IViewModelWithValidation childViewModel)
  {
    AddChildForValidation(childViewModel);
    RaiseHasErrorsChanged();
  }

  protected void AddChildrenForValidation(params IViewModelWithValidation[] childViewModels)
  {
    AddChildrenForValidation((IEnumerable<IViewModelWithValidation>)childViewModels);
  }

  protected void AddChildrenForValidation(IEnumerable<IViewModelWithValidation> childViewModels)
  {
    foreach (var viewModelWithValidation in childViewModels)
    {
      AddChildForValidation(viewModelWithValidation);
    }

    RaiseHasErrorsChanged();
  }

  private void AddChildForValidation(IViewModelWithValidation child)
  {
    // Add returns false for a child already present, so a handler is never attached twice.
    if (_children.Add(child))
    {
      child.ErrorsChanged += OnChildErrorChanged;
    }
  }

  private void OnChildErrorChanged()
  {
    RaiseHasErrorsChanged();
  }

  protected void RemoveChildrenFromValidation(IViewModelWithValidation childToRemove)
  {
    RemoveChildFromValidation(childToRemove);
    RaiseHasErrorsChanged();
  }

  protected void RemoveChildrenFromValidation(IEnumerable<IViewModelWithValidation> childrenToRemove)
  {
    foreach (var child in childrenToRemove)
    {
      RemoveChildFromValidation(child);
    }

    RaiseHasErrorsChanged();
  }

  private void RemoveChildFromValidation(IViewModelWithValidation child)
  {
    child.ErrorsChanged -= OnChildErrorChanged;
    _children.Remove(child);
  }

  public override void Dispose()
  {
    // Iterates a copy because removing from the set while enumerating it would throw; the removal
    // also rebuilds the errors once before the base disposes.
    RemoveChildrenFromValidation(_children.ToArray());
    base.Dispose();
  }
}
