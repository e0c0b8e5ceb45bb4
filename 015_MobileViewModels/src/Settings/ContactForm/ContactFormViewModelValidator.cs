/*
 * Validates the contact form view model with one rule per property, each returning an error
 * message or null when valid. Email must be non-empty and match a local@domain pattern ending in a
 * top-level label of two or more letters. Comment must be 1 to 200 characters with no symbol or
 * surrogate characters and no http or https link. Consent must be true.
 */
using System.Text.RegularExpressions;
using Core.Container;
using Mobile.ViewModels.Validation;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Settings.ContactForm
{
	[Export(typeof(IContactFormViewModelValidator), InstanceKind.FactoryMethod)]
	public class ContactFormViewModelValidator : MobileValidatorBase<IContactFormViewModel>, IContactFormViewModelValidator
	{
		private static readonly Regex _emailRegex = new Regex(@"^[a-z0-9,!#\$%&'\*\+/=\?\^_`\{\|}~-]+(\.[a-z0-9,!#\$%&'\*\+/=\?\^_`\{\|}~-]+)*@[a-z0-9-]+(\.[a-z0-9-]+)*\.([a-z]{2,})$",RegexOptions.IgnoreCase);
		/// <summary>
		/// The So and Cs categories catch most emoji, because many emoji are symbols or are stored
		/// as surrogate pairs; e.g. any character outside the basic plane fails.
		/// </summary>
		private static readonly Regex _emojiRegex = new Regex(@"[\p{So}\p{Cs}]", RegexOptions.IgnoreCase);
		private static readonly Regex _linkRegex = new Regex(@"https?:\/\/[^\s]+", RegexOptions.IgnoreCase);

		public ContactFormViewModelValidator()
		{
			AddRule(nameof(IContactFormViewModel.Email), ValidateEmail);
			
			AddRule(nameof(IContactFormViewModel.Comment), ValidateComment);
			
			AddRule(nameof(IContactFormViewModel.Consent), ValidateConsent);
		}

		private static string ValidateConsent(IContactFormViewModel viewModel)
		{
			if (!viewModel.Consent)
			{
				return "Consent error";
			}

			return null;
		}

		private static string ValidateComment(IContactFormViewModel viewModel)
		{
			var value = viewModel.Comment;
			if (value.IsNullOrEmpty() || value.Length > 200)
			{
				return "Comment length error";
			}
			if (_emojiRegex.IsMatch(value))
			{
				return "Comment emoji error";
			}
			if (_linkRegex.IsMatch(value))
			{
				return "Comment http error";
			}

			return null;
		}

		private static string ValidateEmail(IContactFormViewModel viewModel)
		{
			if (viewModel.Email.IsNullOrEmpty())
			{
				return LocalizedStrings.MobileStrings.PleaseEnterValidEmail;
			}

			if (!_emailRegex.IsMatch(viewModel.Email))
			{
				return LocalizedStrings.MobileStrings.PleaseEnterValidEmail;
			}

			return null;
		}
	}
}
