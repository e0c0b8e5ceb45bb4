using Core.Binding.BindingContext;

namespace Mobile.Droid.Infrastructure.Views
{
	/// <summary>
	/// A view bound to a view model of type <typeparamref name="TViewModel"/>: its binding behavior
	/// asks it how to bind (Prebind), lets it describe its bindings (CreateBindings) and applies them.
	/// </summary>
	public interface IBindable<TViewModel> : IBindingContextOwner
	{
		TViewModel DataContext { get; set; }

		BindMode Prebind(TViewModel viewModel);

		void CreateBindings(IBindingSet bindingSet);
	}
}
