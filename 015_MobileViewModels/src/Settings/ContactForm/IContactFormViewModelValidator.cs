/*
 * Marks the validator used for the contact form view model.
 */
using System.Text.RegularExpressions;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Settings.ContactForm
{
	public interface IContactFormViewModelValidator : IAbstractValidator
	{
	}
}
