using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Base;

/// <summary>
/// Base of the screens that take a navigation parameter. The parameter is handed to
/// InitializeAsync(TParameter, token); IsInitialized turns true when that completes. A new
/// initialization cancels the previous one, and so does Dispose.
/// </summary>
public abstract class PageViewModel<TParameter> : ViewModelWithPropagatedValidation, IPageViewModel, IInitializableViewModel, ITitleProvider, IAnalyticIdProvider
{
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
    private IPrivateCancellationToken _initializationCancellationToken;
    private bool _isInitialized;

    protected PageViewModel(IMainThreadDispatcher mainThreadDispatcher,
                            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                            IValidationAdapterFactory validationAdapterFactory)
        : this(mainThreadDispatcher, privateCancellationTokenFactory, EmptyValidator.Instance, validationAdapterFactory, ValidationMode.OnPropertyChanged)
    {
    }

    protected PageViewModel(IMainThreadDispatcher mainThreadDispatcher,
                            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                            IAbstractValidator validator,
                            IValidationAdapterFactory validationAdapterFactory,
                            ValidationMode validationMode)
        : base(validator, validationAdapterFactory, validationMode)
    {
        MainThreadDispatcher = mainThreadDispatcher;
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
    }

    protected IMainThreadDispatcher MainThreadDispatcher { get; }

    /// <summary>
    /// Null unless a page overrides it: several pages (the symbol overview, test tools) show no title of
    /// their own.
    /// </summary>
    public virtual string Title => null;

    public abstract string AnalyticScreenId { get; }

    public bool IsInitialized
    {
        get => _isInitialized;
        private set => SetProperty(ref _isInitialized, value);
    }

    public Task Initialization { get; private set; } = Task.CompletedTask;

    public virtual bool IsSecondInitializationAllowed => false;

    Task IInitializableViewModel.InitializeAsync(object parameter)
    {
        ThreadAssert.IsMain();
        _initializationCancellationToken?.Cancel();
        var cancellationToken = _privateCancellationTokenFactory.Create();
        _initializationCancellationToken = cancellationToken;
        IsInitialized = false;
        Initialization = RunInitializationAsync(parameter == null ? default : (TParameter)parameter, cancellationToken.PublicToken);
        return Initialization;
    }

    /// <summary>
    /// Overrides call the base first and stop when the token is cancelled.
    /// </summary>
    protected virtual Task InitializeAsync(TParameter parameters, IPublicCancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    private async Task RunInitializationAsync(TParameter parameter, IPublicCancellationToken cancellationToken)
    {
        await InitializeAsync(parameter, cancellationToken);
        if (!cancellationToken.IsCanceled)
        {
            IsInitialized = true;
        }
    }

    public override void Dispose()
    {
        _initializationCancellationToken?.Cancel();
        _initializationCancellationToken?.Dispose();
        base.Dispose();
    }
}
