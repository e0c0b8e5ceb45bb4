/*
 * Page model for opening a demo account. On initialization it waits for the account creation
 * settings, prepares them, builds demo settings for the current broker, and creates the form model
 * that holds the actual input. The form is registered as a validation child of the page and is
 * disposed with it.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Extensions;
using Mobile.Domain.Parameters;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount.Demo
{
    [Export(typeof(CreateDemoAccountViewModel))]
    public class CreateDemoAccountViewModel : PageViewModel<CreateDemoAccountViewModelParameters>, ICreateDemoAccountViewModel
    {
        private readonly ICreateAccountSettingsFactory _createAccountSettingsFactory;
        private readonly Func<ICreateAccountSettings, ICreateDemoAccountFormViewModel> _formViewModelFactory;
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;

        /// <summary>
        /// Null until InitializeAsync finishes, so bound views and Dispose must allow for that.
        /// </summary>
        private ICreateDemoAccountFormViewModel _formViewModel;

        public CreateDemoAccountViewModel(
            ICreateAccountSettingsFactory createAccountSettingsFactory,
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            Func<ICreateAccountSettings, ICreateDemoAccountFormViewModel> formViewModelFactory,
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IValidationAdapterFactory validationAdapterFactory)
            : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            _createAccountSettingsFactory = createAccountSettingsFactory;
            _formViewModelFactory = formViewModelFactory;
            _brokerConfigurationRepository = brokerConfigurationRepository;
        }

        public ICreateDemoAccountFormViewModel FormViewModel
        {
            get { return _formViewModel; }
            private set { SetProperty(ref _formViewModel, value); }
        }

        public override string AnalyticScreenId => "OpenDemoAccount";
        public override string Title => MobileStrings.OpenDemoAccount;

        protected override async Task InitializeAsync(CreateDemoAccountViewModelParameters parameters, IPublicCancellationToken cancellationToken)
        {
            await base.InitializeAsync(parameters, cancellationToken);
            // The factory must be ready before preparation. It is awaited again afterwards, so
            // settings are created only once it is ready after preparation. The preparation step
            // itself takes no cancellation token.
            await _createAccountSettingsFactory.ReadyAsync(cancellationToken);
            await _createAccountSettingsFactory.PrepareForCreationAsync();
            await _createAccountSettingsFactory.ReadyAsync(cancellationToken);

            // Demo settings are keyed by the current broker's immutable simplified name and plant
            // id.
            var createAccountSettings = _createAccountSettingsFactory.CreateDemoAccountSettings(
                _brokerConfigurationRepository.CurrentBrokerConfiguration.ImmutableSimplifiedName,
                _brokerConfigurationRepository.CurrentBrokerConfiguration.PlantId);
            FormViewModel = _formViewModelFactory(createAccountSettings);
            // Registering the form makes its validation errors part of this page's state.
            AddChildrenForValidation(FormViewModel);
        }

        public override void Dispose()
        {
            // The null-conditional call covers a page disposed before initialization created the
            // form.
            FormViewModel?.Dispose();
            base.Dispose();
        }
    }

    /// <summary>
    /// Carries no data, because the page needs no input to open.
    /// </summary>
    public class CreateDemoAccountViewModelParameters
    {
    }
}
