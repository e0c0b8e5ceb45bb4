/*
 * Makes a binding behavior for a view bound to a view model type.
 */
namespace Mobile.Droid.Infrastructure.Views
{
	public interface IBindingBehaviorFactory
	{
		IBindingBehavior Create<TView, TViewModel>(TView view) where TView : class, IBindable<TViewModel>;
	}
}
