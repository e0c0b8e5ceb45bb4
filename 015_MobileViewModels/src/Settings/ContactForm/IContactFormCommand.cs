/*
 * Command for the contact form that can be disposed and tells whether it is visible.
 */
namespace Mobile.ViewModels.Settings.ContactForm
{
	public interface IContactFormCommand : global::Core.Binding.Core.IMobileCommand, IDisposable
	{
		bool IsVisible { get; }
	}
}
