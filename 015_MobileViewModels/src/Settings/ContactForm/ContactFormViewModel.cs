/*
 * Backs the contact form page: Email, Comment and Consent are thread-safe fields whose change
 * callbacks re-raise the send command's can-execute, and validation runs on each property change
 * through the injected validator. Send posts through the contact form service, and only an Ok
 * result shows a confirmation dialog and closes the page; any other result leaves the page open
 * with no message. Dispose releases the fields and both commands after the base.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using Mobile.LocalizedStrings;
using Core.Binding.Core;
using Core.Tools.Tasks;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Settings.ContactForm
{
	[Export(typeof(ContactFormViewModel), InstanceKind.FactoryMethod)]
	public class ContactFormViewModel : PageViewModelBase, IContactFormViewModel
	{
		private readonly IThreadSafeField<string> _comment;
		private readonly IThreadSafeField<bool> _consent;
		
		private readonly IContactFormService _contactFormService;
		private readonly IDialogService _dialogService;
		private readonly IThreadSafeField<string> _email;
		private readonly INavigationService _navigationService;
		
		public ContactFormViewModel(IDialogService dialogService, INavigationService navigationService,
			IMobileRelayCommandFactory commandFactory, IContactFormService contactFormService,
			Func<IContactFormViewModelValidator> validatorFactory, IValidationAdapterFactory validationAdapterFactory)
			: base(validatorFactory(), validationAdapterFactory, ValidationMode.OnPropertyChanged)
		{
			_dialogService = dialogService;
			_navigationService = navigationService;
			_contactFormService = contactFormService;

			_email = ThreadSafeFields.CreateMutable<string>(this, OnEmailChanged);
			_comment = ThreadSafeFields.CreateMutable<string>(this, OnCommentChanged);
			_consent = ThreadSafeFields.CreateMutable<bool>(this, OnConsentChanged);
			// Send is enabled only while the validator reports no errors, e.g. an empty comment
			// keeps it disabled.
			SendCommand = commandFactory.Create(Send, () => !HasErrors);
			OpenPrivacyPolicyCommand = commandFactory.Create(OpenPrivacyPolicy);
			// Refreshes errors for the initial, still-empty values; the validator rejects an empty
			// email and unset consent, so HasErrors starts true.
			RefreshErrors();
		}
		
		public override string AnalyticScreenId => "ContactForm";
		public override string Title => MobileStrings.ContactUsTitle;
		
		public string Email
		{
			get => _email.Get();
			set => _email.Set(value);
		}

		public string Comment
		{
			get => _comment.Get();
			set => _comment.Set(value);
		}

		public bool Consent
		{
			get => _consent.Get();
			set => _consent.Set(value);
		}

		public IMobileCommand SendCommand { get; }
		public IMobileCommand OpenPrivacyPolicyCommand { get; }

		private void OpenPrivacyPolicy()
		{
			_contactFormService.OpenPrivacyPolicy();
		}

		private async void Send()
		{
			// Repeats the can-execute check, so a direct execute while errors remain does nothing.
			if (HasErrors)
			{
				return;
			}

			var sendResult = await _contactFormService.SendAsync(Email, Comment);
			if (sendResult is Ok)
			{
				await _dialogService.ShowDialogAsync(string.Empty, MobileStrings.MessageSent, MobileStrings.OK);
				// The page closes only after the user dismisses the dialog, because the dialog
				// task is awaited first.
				_navigationService.TryDisposeAndClose(this);
			}
		}

		private void OnEditablePropertyChanged()
		{
			SendCommand.RaiseCanExecuteChanged();
		}

		private void OnConsentChanged()
		{
			OnEditablePropertyChanged();
		}
		
		private void OnCommentChanged()
		{
			OnEditablePropertyChanged();
		}

		private void OnEmailChanged()
		{
			OnEditablePropertyChanged();
		}

		public override void Dispose()
		{
			base.Dispose();
			
			_email.Dispose();
			_comment.Dispose();
			_consent.Dispose();
			SendCommand.Dispose();
			OpenPrivacyPolicyCommand.Dispose();
		}
	}
}
