using Core.Binding.BindingContext;

namespace Mobile.Droid.Infrastructure.Views
{
	public interface IBindingSetFactory
	{
		/// <summary>
		/// A new, empty binding set owned by <paramref name="view"/>.
		/// </summary>
		IBindingSet Create<TView, TViewModel>(TView view) where TView : class, IBindingContextOwner;
	}
}
