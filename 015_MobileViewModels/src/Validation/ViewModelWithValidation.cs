/*
 * Keeps a view model's Errors and HasErrors in step with its validator. Each raised property
 * change is queued onto the main thread. There the adapter drops its cached errors, records the
 * changed name and raises ErrorsChanged, which makes UpdateErrors rebuild Errors, recompute
 * HasErrors and raise this class's ErrorsChanged. Construction and Dispose must run on the main
 * thread, and disposing cancels queued work.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Extensions;
using static Core.Tools.InfrastructureServices;

namespace Mobile.ViewModels.Validation;

/// <summary>
/// Provides validation functionality for view models.
/// </summary>
public abstract class ViewModelWithValidation : ViewModel, IViewModelWithValidation
{
  private readonly CancellationToken _cancellationToken;
  private readonly CancellationTokenSource _cancellationTokenSource;
  private readonly IThreadSafeField<IErrors> _errors;
  private readonly IThreadSafeField<bool> _hasErrors;
  private readonly IThreadSafeField<bool> _isRefreshing;
  private readonly IValidationAdapterFactory _validationAdapterFactory;
  private readonly ValidationMode _validationMode;
  private IValidationAdapter? _validationAdapter;

  protected ViewModelWithValidation(
    IAbstractValidator validator,
    IValidationAdapterFactory validationAdapterFactory,
    ValidationMode validationMode = ValidationMode.OnPropertyChanged)
  {
    ThreadAssert.IsMain();

    _validationAdapterFactory = validationAdapterFactory;
    _validationMode = validationMode;
    _errors = ThreadSafeFields.CreateMutable<IErrors>(this);
    _hasErrors = ThreadSafeFields.CreateMutable<bool>(this);
    _cancellationTokenSource = new CancellationTokenSource();
    _cancellationToken = _cancellationTokenSource.Token;
    _isRefreshing = ThreadSafeFields.CreateMutable<bool>(this);

    // The adapter is created with this instance as its view model, before any subclass constructor
    // body runs.
    SetValidator(validator);
  }

  public bool HasErrors
  {
    get => _hasErrors.Get();
    private set { _hasErrors.Set(value); }
  }

  public bool IsRefreshingErrors
  {
    get => _isRefreshing.Get();
    private set { _isRefreshing.Set(value); }
  }

  public IErrors Errors
  {
    get => _errors.Get();
    private set { _errors.Set(value); }
  }

  public event Action? ErrorsChanged;

  public void RefreshErrors()
  {
    OnRefreshErrorsStart();
    // Passing a null name marks all properties changed, except in OnExactPropertyChanged mode, and
    // the adapter's ErrorsChanged already runs UpdateErrors. The cache is then cleared and the
    // errors are rebuilt once more while IsRefreshingErrors is still true.
    InvalidateAllErrors();
    _validationAdapter!.InvalidateErrors();
    UpdateErrors();
    OnRefreshErrorsEnd();
  }

  protected virtual void OnRefreshErrorsStart()
  {
    IsRefreshingErrors = true;
  }

  protected virtual void OnRefreshErrorsEnd()
  {
    IsRefreshingErrors = false;
  }

  protected void SetValidator(IAbstractValidator validator)
  {
    // Unsubscribes and disposes the previous adapter so it stops listening to the old validator
    // and to culture changes.
    if (_validationAdapter != null)
    {
      _validationAdapter.ErrorsChanged -= OnErrorChanged;
      _validationAdapter.Dispose();
    }

    _validationAdapter = _validationAdapterFactory.Create(validator, this, _validationMode);
    _validationAdapter.ErrorsChanged += OnErrorChanged;
    // Errors restart empty, while HasErrors keeps its value until the next UpdateErrors.
    Errors = Validation.Errors.Empty();
    // In Always mode errors show without any property change, so a first build is queued on the
    // main thread; Dispose cancels it if it is still pending.
    if (_validationMode == ValidationMode.Always)
    {
      MainThreadDispatcher.ExecuteAsync(
        InitializeErrors,
        "ViewModelWithValidation.InitializeErrors",
        DispatcherPriority.Normal,
        _cancellationToken);
    }
  }

  private void OnErrorChanged()
  {
    InitializeErrors();
  }

  private void InitializeErrors()
  {
    // _hasErrors queried in OnErrorChanged just raised `ErrorsChanged` event,
    // so here we recalculate it and raise `HasErrorsChanged` event if value change
    UpdateErrors();
  }

  protected virtual bool CalculateHasErrors()
  {
    return Errors.HasAny;
  }

  protected virtual void OnErrorsChanged()
  {
    ErrorsChanged?.Raise();
  }

  /// <summary>
  /// Errors are stored first so CalculateHasErrors reads them, and the event comes last so
  /// listeners see both new values.
  /// </summary>
  protected void UpdateErrors()
  {
    Errors = GetErrors();
    UpdateHasErrors();
    OnErrorsChanged();
  }

  protected virtual IErrors GetErrors()
  {
    return _validationAdapter!.GetErrors();
  }

  private void UpdateHasErrors()
  {
    HasErrors = CalculateHasErrors();
  }

  protected override void RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
  {
    var propertyName = changedArgs.PropertyName;

    base.RaisePropertyChanged(changedArgs);

    OnPropertyChange(propertyName);
  }

  private void OnPropertyChange(string? propertyName = null)
  {
    // Queued rather than run inline, so errors update after the current main-thread work; a null
    // name means every property changed.
    MainThreadDispatcher.ExecuteAsync(
      Invalidate,
      "ViewModelWithValidation.InvalidateErrorsForProperty",
      DispatcherPriority.Normal,
      _cancellationToken);

    void Invalidate()
    {
      InvalidateErrorsForProperty(propertyName);
    }
  }

  private void InvalidateAllErrors()
  {
    InvalidateErrorsForProperty(null);
  }

  private void InvalidateErrorsForProperty(string? propertyName)
  {
    // OnAfterPropertyChanged raises ErrorsChanged only for a null or empty name or for one
    // included in validation, so other names leave Errors untouched.
    _validationAdapter!.OnBeforePropertyChanged(propertyName);
    _validationAdapter.OnAfterPropertyChanged(propertyName);
  }

  protected override void RaiseAllPropertiesChanged()
  {
    base.RaiseAllPropertiesChanged();
    OnPropertyChange();
  }

  public override void Dispose()
  {
    ThreadAssert.IsMain();

    _validationAdapter!.ErrorsChanged -= OnErrorChanged;
    _validationAdapter.Dispose();
    // Cancelled before the thread-safe fields are disposed, so queued invalidations are called off
    // first.
    _cancellationTokenSource.CancelAndDispose();
    _errors.Dispose();
    _hasErrors.Dispose();
    _isRefreshing.Dispose();

    base.Dispose();
  }
}
