/*
 * Builds a binding description set for the given view and view model types and returns it inside a
 * wrapper typed as IBindingSet.
 */
using Core.Binding.BindingContext;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Views
{
	[Export(InstanceKind.SingleInstance, typeof(IBindingSetFactory))]
	public class BindingSetFactory : IBindingSetFactory
	{
		public IBindingSet Create<TView, TViewModel>(TView view) where TView : class, IBindingContextOwner
		{
			return new BindingSetWrapper<TView, TViewModel>(new BindingDescriptionSet<TView, TViewModel>(view));
		}
	}
}
