/*
 * Page view model for native live account creation. On initialization it waits for the account
 * settings factory, prepares it, builds live account settings for the current broker's name and
 * plant, and wraps them in a form view model made by the injected factory. The form is added as a
 * child for validation and is disposed together with the page.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.LocalizedStrings;
using Mobile.Domain.Account;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount.Live;

[Export]
public class CreateLiveAccountViewModel : PageViewModel<CreateLiveAccountViewModelParameters>, ICreateLiveAccountViewModel
{
	private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
	private readonly ICreateAccountSettingsFactory _createAccountSettingsFactory;
	private readonly Func<ICreateAccountSettings, ICreateLiveAccountFormViewModel> _formViewModelFactory;
	/// <summary>
	/// Null until InitializeAsync finishes, so readers and Dispose must allow for a missing form.
	/// </summary>
	private ICreateLiveAccountFormViewModel _formViewModel;

	public CreateLiveAccountViewModel(ICreateAccountSettingsFactory createAccountSettingsFactory,
		IMainThreadDispatcher mainThreadDispatcher,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		Func<ICreateAccountSettings, ICreateLiveAccountFormViewModel> formViewModelFactory,
		IBrokerConfigurationRepository brokerConfigurationRepository,
		IValidationAdapterFactory validationAdapterFactory)
		: base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
	{
		_createAccountSettingsFactory = createAccountSettingsFactory;
		_formViewModelFactory = formViewModelFactory;
		_brokerConfigurationRepository = brokerConfigurationRepository;
	}

	public ICreateLiveAccountFormViewModel FormViewModel
	{
		get => _formViewModel;
		private set => SetProperty(ref _formViewModel, value);
	}

	public override string AnalyticScreenId => "OpenFeaturedBrokerLiveAccount";

	public override string Title => MobileStrings.OpenLiveAccount;

	protected override async Task InitializeAsync(CreateLiveAccountViewModelParameters parameters, IPublicCancellationToken cancellationToken)
	{
		await base.InitializeAsync(parameters, cancellationToken);
		// The factory is awaited ready both before and after PrepareForCreationAsync, so settings
		// are created only once it reports ready after preparation.
		await _createAccountSettingsFactory.ReadyAsync(cancellationToken);
		await _createAccountSettingsFactory.PrepareForCreationAsync();
		await _createAccountSettingsFactory.ReadyAsync(cancellationToken);
		// Broker name and plant ID are taken from the broker configuration current at this moment;
		// a later change of broker does not rebuild the form.
		var liveAccountSettings = _createAccountSettingsFactory.CreateLiveAccountSettings(_brokerConfigurationRepository.CurrentBrokerConfiguration.Name,
			_brokerConfigurationRepository.CurrentBrokerConfiguration.PlantId);

		FormViewModel = _formViewModelFactory(liveAccountSettings);
		AddChildrenForValidation(FormViewModel);
	}

	public override void Dispose()
	{
		FormViewModel?.Dispose();
		base.Dispose();
	}
}
