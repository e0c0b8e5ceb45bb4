/*
 * Sends the contact form's email and description as a result, and opens the privacy policy.
 */
using System.Threading.Tasks;
using Core.Tools.Tasks;

namespace Mobile.ViewModels.Settings.ContactForm
{
	public interface IContactFormService
	{
		Task<Result> SendAsync(string email, string description);
		void OpenPrivacyPolicy();
	}
}
