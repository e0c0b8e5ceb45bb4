using System.Threading.Tasks;
using Mobile.Domain.Async;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Base;

/// <summary>
/// A page with validation, a title and an analytics id, for pages that are created ready to use
/// rather than initialized with a navigation parameter. Initialization is complete at once unless
/// a page supplies its own task.
/// </summary>
public abstract class PageViewModelBase : ViewModelWithPropagatedValidation, INavigatableViewModel, ITitleProvider, IAnalyticIdProvider, IAsyncInitialization
{
    protected PageViewModelBase(IAbstractValidator validator,
                                IValidationAdapterFactory validationAdapterFactory,
                                ValidationMode validationMode = ValidationMode.OnPropertyChanged)
        : base(validator, validationAdapterFactory, validationMode)
    {
    }

    public abstract string Title { get; }

    public abstract string AnalyticScreenId { get; }

    public Task Initialization => GetInitializationTask();

    protected virtual Task GetInitializationTask()
    {
        return Task.CompletedTask;
    }
}
