/*
 * Contact form contract: editable email, comment and consent, commands to send and to open the
 * privacy policy.
 */
using System;
using Core.Binding.Core;

namespace Mobile.ViewModels.Settings.ContactForm
{
	public interface IContactFormViewModel : IDisposable
	{
		string AnalyticScreenId { get; }
		string Title { get; }
		string Email { get; set; }
		string Comment { get; set; }
		bool Consent { get; set; }
		IMobileCommand SendCommand { get; }
		IMobileCommand OpenPrivacyPolicyCommand { get; }
	}
}
