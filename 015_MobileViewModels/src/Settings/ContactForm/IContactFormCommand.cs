namespace Mobile.ViewModels.Settings.ContactForm
{
	public interface IContactFormCommand : IDisposable
	{
		bool IsVisible { get; }
	}
}
