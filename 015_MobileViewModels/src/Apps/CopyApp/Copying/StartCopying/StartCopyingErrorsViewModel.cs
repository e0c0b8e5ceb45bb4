/*
 * Turns the start-copy rule checks into a list of error items and one comma-joined error text, and
 * exposes whether copying may start. The list is rebuilt in the constructor, on every update from
 * the rule validator and on every culture change, so the messages follow the current language. The
 * paired validator reports that text as the error for CanStartCopy, so the view model shows as
 * invalid while any blocking rule fails.
 */
using Core.Container;
using Core.Tools;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Errors;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Validation;
using System.Linq;
using LocalizedStrings = Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

public interface IStartCopyingErrorsViewModel : IViewModel, IViewModelWithValidation
{
	UIThreadCollection<IWarningViewModel> ErrorViewModels { get; }

	bool CanStartCopy { get; }

	string ErrorText { get; }
}

[Export(InstanceKind.InstancePerDependency, typeof(IStartCopyingErrorsViewModel))]
public class StartCopyingErrorsViewModel : ViewModelWithValidation, IStartCopyingErrorsViewModel, ICurrentCultureChangedListener
{
	private readonly ICanStartCopyValidator _canStartCopyValidator;
	private readonly ICurrentCultureService _currentCultureService;
	private readonly IThreadSafeField<string> _errorTextField;
	private readonly IErrorViewModelFactory _errorViewModelFactory;
	/// <summary>
	/// Backing list rebuilt in place; ErrorViewModels is a UI-thread view over it, created in the
	/// constructor.
	/// </summary>
	private readonly FastObservableCollection<IWarningViewModel> _errorViewModels = new FastObservableCollection<IWarningViewModel>();

	public StartCopyingErrorsViewModel(IStartCopyingErrorsViewModelValidator validator, ICanStartCopyValidator canStartCopyValidator,
		IErrorViewModelFactory errorViewModelFactory, ICurrentCultureService currentCultureService, IValidationAdapterFactory validationAdapterFactory)
		: base(validator, validationAdapterFactory, ValidationMode.Always)
	{
		_canStartCopyValidator = canStartCopyValidator;
		_errorViewModelFactory = errorViewModelFactory;
		_currentCultureService = currentCultureService;
		_errorTextField = ThreadSafeFields.CreateMutable<string>(this);

		// Filled before the UI-thread wrapper is made and before the subscriptions, so the first
		// state is ready right after construction.
		UpdateErrorViewModelsList();

		ErrorViewModels = _errorViewModels.AsUIThreadCollection();

		_canStartCopyValidator.Updated += UpdateErrorViewModelsList;
		_currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
	}

	public void OnCurrentCultureChanged()
	{
		UpdateErrorViewModelsList();
	}

	public UIThreadCollection<IWarningViewModel> ErrorViewModels { get; }

	public bool CanStartCopy => _canStartCopyValidator.CanStartCopy;

	public string ErrorText
	{
		get => _errorTextField.Get();
		private set => _errorTextField.Set(value);
	}

	private void UpdateErrorViewModelsList()
	{
		DisposeAndClearViewModels();

		// Only rules whose result is Disallow are shown; other violated rules are left out of both
		// the text and the list.
		if (!_canStartCopyValidator.CanStartCopy)
		{
			var violatedRules = _canStartCopyValidator.ViolatedRules
			                                          .Where(r => r.Result == RuleResult.Disallow)
			                                          .ToArray();
			var errorMessages = violatedRules
			                    .Select(r => _errorViewModelFactory.GetMessage(r.RuleKind))
			                    .ToArray();

			// Example: two disallowed rules whose messages are A and B give the text "A, B".
			ErrorText = string.Join(", ", errorMessages);
			_errorViewModels.AddRange(violatedRules.Select(r => _errorViewModelFactory.CreateErrorViewModel(r.RuleKind)));
		}
		else
		{
			ErrorText = string.Empty;
		}

		// CanStartCopy reads the rule validator directly, so only the change notice is needed
		// here.
		RaisePropertyChanged(nameof(CanStartCopy));
	}

	/// <summary>
	/// Old items are disposed before removal, since each rebuild creates fresh ones.
	/// </summary>
	private void DisposeAndClearViewModels()
	{
		_errorViewModels.DisposeAllDisposable();
		_errorViewModels.Clear();
	}

	/// <summary>
	/// Both subscriptions are removed, so no rebuild runs after the items and the text field are
	/// disposed.
	/// </summary>
	public override void Dispose()
	{
		_canStartCopyValidator.Updated -= UpdateErrorViewModelsList;
		DisposeAndClearViewModels();
		ErrorViewModels.Dispose();
		_errorTextField.Dispose();
		_currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
		base.Dispose();
	}
}

[Export(InstanceKind.Global, typeof(IStartCopyingErrorsViewModelValidator))]
public class StartCopyingErrorsViewModelValidator : MobileValidatorBase<IStartCopyingErrorsViewModel>, IStartCopyingErrorsViewModelValidator
{
	public StartCopyingErrorsViewModelValidator()
	{
		AddRule(nameof(IStartCopyingErrorsViewModel.CanStartCopy), HasErrors);
	}

	/// <summary>
	/// Returns the error text as the message for CanStartCopy, or null, meaning no error, when the
	/// text has no characters.
	/// </summary>
	private static string? HasErrors(IStartCopyingErrorsViewModel viewModel)
	{
		return viewModel.ErrorText.HasChars() ? viewModel.ErrorText : null;
	}
}
